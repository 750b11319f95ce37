/*
 * Edits a List<int> as one comma-separated text box and relies on InputBase for binding and
 * validation. The box shows the list as formatted by FormatValueAsString. A change writes
 * CurrentValueAsString, which makes InputBase call TryParseValueFromString. InputBase then either
 * updates the value or records the message.
 */
using System.Diagnostics.CodeAnalysis;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;

namespace Presentation.Client.Pages.Admin.PushNotification
{
    /// <summary>A list of whole numbers typed as one text, separated by commas.</summary>
    public class InputNumbers : InputBase<List<int>>
    {
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "input");
            // Added before class and value, so those two override the same names passed in
            // AdditionalAttributes.
            builder.AddMultipleAttributes(1, AdditionalAttributes);
            builder.AddAttribute(2, "class", CssClass);
            builder.AddAttribute(3, "value", CurrentValueAsString);
            // Updates on change rather than on every keystroke, passing the raw text to
            // CurrentValueAsString for parsing.
            builder.AddAttribute(4, "onchange", EventCallback.Factory.CreateBinder<string>(this, value => CurrentValueAsString = value, CurrentValueAsString));
            builder.CloseElement();
        }

        /// <summary>
        /// [3, 5, 8] becomes "3,5,8", and a null list gives no text.
        /// </summary>
        protected override string FormatValueAsString(List<int> value) => value == null ? null : string.Join(",", value);

        protected override bool TryParseValueFromString(string value, [MaybeNullWhen(false)] out List<int> result, [NotNullWhen(false)] out string validationErrorMessage)
        {
            result = new List<int>();
            // Blank pieces are dropped and spaces trimmed, so " 3, ,5 " yields [3, 5]. Null or
            // empty text gives an empty list and counts as valid.
            foreach (var part in (value ?? "").Split(',', StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries))
            {
                // The first piece that is not an int, including one outside int range, stops
                // parsing. For example, "3,x" reports "x is not a number".
                if (!int.TryParse(part, out var number))
                {
                    validationErrorMessage = part + " is not a number";
                    return false;
                }
                result.Add(number);
            }
            validationErrorMessage = null;
            return true;
        }
    }
}

/*
 * Renders the browser's native date input and binds it through InputBase. The element shows
 * CurrentValueAsString, and each change event writes the text back through CurrentValueAsString,
 * which parses it with TryParseValueFromString into TValue or records a validation message.
 */
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;

namespace Presentation.Client.Components.FormInputs
{
    /// <summary>A date input of the browser's own; the value is the date as yyyy-MM-dd.</summary>
    public class DatePicker<TValue> : InputBase<TValue>
    {
        [Parameter] public string Id { get; set; }

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "input");
            // Extra attributes go in first, so a type, id, class or value given among them is
            // overridden by the fixed attributes that follow.
            builder.AddMultipleAttributes(1, AdditionalAttributes);
            builder.AddAttribute(2, "type", "date");
            builder.AddAttribute(3, "id", Id);
            builder.AddAttribute(4, "class", CssClass);
            builder.AddAttribute(5, "value", CurrentValueAsString);
            // Bound to change rather than input, so the value updates once the user commits a
            // date.
            builder.AddAttribute(6, "onchange", EventCallback.Factory.CreateBinder<string>(this, value => CurrentValueAsString = value, CurrentValueAsString));
            builder.CloseElement();
        }

        protected override bool TryParseValueFromString(string value, [MaybeNullWhen(false)] out TValue result, [NotNullWhen(false)] out string validationErrorMessage)
        {
            // The invariant culture parses the browser's yyyy-MM-dd text the same way whatever the
            // UI culture is; an empty or unparsable string gives the message and a false return.
            validationErrorMessage = BindConverter.TryConvertTo(value, CultureInfo.InvariantCulture, out result) ? null : "Invalid date";
            return validationErrorMessage == null;
        }
    }
}

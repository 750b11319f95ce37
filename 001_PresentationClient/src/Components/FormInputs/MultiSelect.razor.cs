using Microsoft.AspNetCore.Components;

namespace Presentation.Client.Components.FormInputs
{
    /// <summary>A list of numbers picked from a multiple select; at most Max of them are kept.</summary>
    public partial class MultiSelect
    {
        [Parameter] public List<int> Value { get; set; }
        [Parameter] public EventCallback<List<int>> ValueChanged { get; set; }
        [Parameter] public System.Linq.Expressions.Expression<Func<List<int>>> ValueExpression { get; set; }
        [Parameter] public RenderFragment Options { get; set; }
        [Parameter] public string PlaceHolder { get; set; }
        [Parameter] public int? Max { get; set; }
        [Parameter] public string Id { get; set; }

        private async Task OnChange(ChangeEventArgs e)
        {
            var picked = ((string[])e.Value).Select(int.Parse);
            Value = (Max.HasValue ? picked.Take(Max.Value) : picked).ToList();
            await ValueChanged.InvokeAsync(Value);
        }
    }
}

using Microsoft.AspNetCore.Components;
using Microsoft.JSInterop;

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
        [Inject] private IJSRuntime JS { get; set; }

        // Marks the incoming values as selected on first render, as MultiSelectString does.
        protected override async Task OnAfterRenderAsync(bool firstRender)
        {
            if (firstRender && Value != null)
                await JS.InvokeVoidAsync("SetValueMultiSelectWithId", Id, Value.Select(v => v.ToString()).ToList());
        }

        private async Task OnChange(ChangeEventArgs e)
        {
            var picked = ((string[])e.Value).Select(int.Parse);
            Value = (Max.HasValue ? picked.Take(Max.Value) : picked).ToList();
            await ValueChanged.InvokeAsync(Value);
        }
    }
}

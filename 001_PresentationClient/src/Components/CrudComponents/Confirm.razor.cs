/*
 * Shows a yes/no dialog that a parent opens by calling Show on a reference it holds; the answer
 * handed to OnConfirmationChange closes the dialog and is passed on to ConfirmationChanged.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.Extensions.Localization;
using Shared.Resources;

namespace Presentation.Client.Components.CrudComponents
{
    /// <summary>A yes/no dialog; the answer goes to ConfirmationChanged.</summary>
    public partial class Confirm
    {
        [Inject] private IStringLocalizer<CMSResource> CMSLoc { get; set; }

        [Parameter] public string ConfirmationTitle { get; set; }
        [Parameter] public string ConfirmationMessage { get; set; }
        [Parameter] public EventCallback<bool> ConfirmationChanged { get; set; }

        private bool show;

        public void Show()
        {
            show = true;
            // Show is called by a parent rather than by this component's own event, so without
            // this the dialog would not redraw as open.
            StateHasChanged();
        }

        private async Task OnConfirmationChange(bool value)
        {
            show = false;
            await ConfirmationChanged.InvokeAsync(value);
        }
    }
}

/*
 * A modal that its parent opens through Open, which starts a fresh request and shows the dialog.
 * Add sends the request to the booth manager; on success it hides the modal and raises
 * OnAddExhibitor so the parent can react, such as reloading its list.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.Extensions.Localization;
using Presentation.Client.Infrastructure.Managers.Booth;
using Shared.Requests.Exhibition.Booth;
using Shared.Resources;

namespace Presentation.Client.Pages.Exhibitor
{
    /// <summary>Adds a person by mobile as an exhibitor of the user's booth.</summary>
    public partial class ExhibitorModal
    {
        [Inject] private IBoothManager _boothManager { get; set; }
        [Inject] private IStringLocalizer<CMSResource> CMSLoc { get; set; }
        [Inject] private IStringLocalizer<DisplayNameResource> NameLoc { get; set; }

        [Parameter] public EventCallback OnAddExhibitor { get; set; }

        private bool show;
        private string error;
        private ExhibitorRequest request = new();

        public void Open()
        {
            request = new();
            error = null;
            show = true;
            // Open is called by the parent, not by an event of this component, so a re-render is
            // requested explicitly to show the dialog.
            StateHasChanged();
        }

        private async Task Add()
        {
            var result = await _boothManager.AddExhibitorAsync(request);
            if (result.Succeeded)
            {
                show = false;
                await OnAddExhibitor.InvokeAsync();
            }
            else
            {
                // The modal stays open with the error shown, and request keeps what was typed.
                error = result.Title;
            }
        }
    }
}

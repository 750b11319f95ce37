/*
 * Loads an existing snack into an editable request when the route carries an id, or starts an
 * empty one, then sends that request to the snack manager as an edit or an add.
 * OnParametersSetAsync fills request and error, keyed on the current address. SubmitAsync sends
 * the same request, so whatever the form bound to request is what goes out. Success goes to the
 * snack list; failure keeps the user here with the result title in error.
 */
using AutoMapper;
using Microsoft.AspNetCore.Components;
using Microsoft.Extensions.Localization;
using Presentation.Client.Infrastructure.Managers.Snack;
using Presentation.Client.Infrastructure.Mappings;
using Shared.Requests.Exhibition.Snack;
using Shared.Resources;
using Shared.Responses.Exhibition.Snack;

namespace Presentation.Client.Pages.Admin.Snack
{
    /// <summary>Creates a snack, or edits the one the route names; back to /snacks on success.</summary>
    [Route("/snack/create")]
    [Route("/snack/edit/{Id:int}")]
    public partial class AddEdit
    {
        [Inject] private ISnackManager _snackManager { get; set; }
        [Inject] private NavigationManager _navigationManager { get; set; }
        [Inject] private IStringLocalizer<DisplayNameResource> NameLoc { get; set; }
        [Inject] private IStringLocalizer<CMSResource> CMSLoc { get; set; }

        [Parameter] public int? Id { get; set; }

        private SnackRequest request = new();
        private string error;
        private string loadedUri;

        protected override async Task OnParametersSetAsync()
        {
            // Parameters are set again on re-renders; the form is reset only when the address changes.
            if (loadedUri == _navigationManager.Uri)
            {
                return;
            }
            // Stored before the await, so a re-render while the snack is loading reaches the early
            // return instead of starting a second load.
            loadedUri = _navigationManager.Uri;
            request = new();
            error = null;
            if (Id.HasValue)
            {
                var result = await _snackManager.GetByIdAsync(Id.Value);
                if (result.Succeeded)
                {
                    // A mapper is built from SnackProfile on each load to turn the response into
                    // the request type the form edits; on failure request stays the empty one set
                    // above.
                    var mapper = new MapperConfiguration(c => c.AddProfile<SnackProfile>()).CreateMapper();
                    request = mapper.Map<SnackResponse, SnackRequest>(result.Data);
                }
                else
                {
                    error = result.Title;
                }
            }
        }

        private async Task SubmitAsync()
        {
            if (Id.HasValue)
            {
                // The route id overrides whatever the mapped request held, so an edit always
                // targets the record in the address, e.g. /snack/edit/4 saves record 4.
                request.Id = Id.Value;
            }
            var result = Id.HasValue ? await _snackManager.EditAsync(request) : await _snackManager.AddAsync(request);
            if (result.Succeeded)
            {
                _navigationManager.NavigateTo("/snacks");
            }
            else
            {
                // The page stays open and request keeps the user's input, so the form can be
                // corrected and sent again.
                error = result.Title;
            }
        }
    }
}

/*
 * Loads an existing user content item into an editable request when the route has an id, or starts
 * an empty one, and sends it through the content manager as an edit or an add.
 * OnParametersSetAsync prepares request and error once per address, and SubmitAsync sends that
 * same request. Success navigates to the content list; failure leaves the page with the result
 * title.
 */
using AutoMapper;
using Microsoft.AspNetCore.Components;
using Microsoft.Extensions.Localization;
using Presentation.Client.Infrastructure.Managers.Ugc;
using Presentation.Client.Infrastructure.Mappings;
using Shared.Requests.Exhibition.Ugc;
using Shared.Resources;
using Shared.Responses.Exhibition.Ugc;

namespace Presentation.Client.Pages.Admin.Ugc
{
    /// <summary>Creates a user content item, or edits the one the route names; back to /ugcs on success.</summary>
    [Route("/ugc/create")]
    [Route("/ugc/edit/{Id:int}")]
    public partial class AddEdit
    {
        [Inject] private IUgcManager _ugcManager { get; set; }
        [Inject] private NavigationManager _navigationManager { get; set; }
        [Inject] private IStringLocalizer<DisplayNameResource> NameLoc { get; set; }
        [Inject] private IStringLocalizer<CMSResource> CMSLoc { get; set; }

        [Parameter] public int? Id { get; set; }

        private UgcRequest request = new();
        private string error;
        private string loadedUri;

        protected override async Task OnParametersSetAsync()
        {
            // Parameters are set again on re-renders; the form is reset only when the address changes.
            if (loadedUri == _navigationManager.Uri)
            {
                return;
            }
            // Stored before the await, so a parameter pass while loading reaches the early return
            // rather than loading twice.
            loadedUri = _navigationManager.Uri;
            request = new();
            error = null;
            if (Id.HasValue)
            {
                var result = await _ugcManager.GetByIdAsync(Id.Value);
                if (result.Succeeded)
                {
                    // UgcProfile converts the fetched response into the request the form binds to;
                    // a failed fetch leaves request empty and sets error.
                    var mapper = new MapperConfiguration(c => c.AddProfile<UgcProfile>()).CreateMapper();
                    request = mapper.Map<UgcResponse, UgcRequest>(result.Data);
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
                // The route id overrides any id in the mapped data, e.g. /ugc/edit/3 always saves
                // item 3.
                request.Id = Id.Value;
            }
            var result = Id.HasValue ? await _ugcManager.EditAsync(request) : await _ugcManager.AddAsync(request);
            if (result.Succeeded)
            {
                _navigationManager.NavigateTo("/ugcs");
            }
            else
            {
                // request is kept on failure, so the form still shows what was entered.
                error = result.Title;
            }
        }
    }
}

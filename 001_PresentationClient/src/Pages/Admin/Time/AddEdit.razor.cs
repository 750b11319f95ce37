/*
 * Loads an existing interview time into an editable request when the route has an id, or starts an
 * empty one, and sends it through the time manager as an edit or an add. OnParametersSetAsync
 * prepares request and error for each new address; SubmitAsync sends the same request the form is
 * bound to. Success goes to the time list; failure keeps the page with the result title shown.
 */
using AutoMapper;
using Microsoft.AspNetCore.Components;
using Microsoft.Extensions.Localization;
using Presentation.Client.Infrastructure.Managers.Time;
using Presentation.Client.Infrastructure.Mappings;
using Shared.Requests.Exhibition.Time;
using Shared.Resources;
using Shared.Responses.Exhibition.Time;

namespace Presentation.Client.Pages.Admin.Time
{
    /// <summary>Creates an interview time, or edits the one the route names; back to /times on success.</summary>
    [Route("/time/create")]
    [Route("/time/edit/{Id:int}")]
    public partial class AddEdit
    {
        [Inject] private ITimeManager _timeManager { get; set; }
        [Inject] private NavigationManager _navigationManager { get; set; }
        [Inject] private IStringLocalizer<DisplayNameResource> NameLoc { get; set; }
        [Inject] private IStringLocalizer<CMSResource> CMSLoc { get; set; }

        [Parameter] public int? Id { get; set; }

        private TimeRequest request = new();
        private string error;
        private string loadedUri;

        protected override async Task OnParametersSetAsync()
        {
            // Parameters are set again on re-renders; the form is reset only when the address changes.
            if (loadedUri == _navigationManager.Uri)
            {
                return;
            }
            // Recorded before the await, so a re-render during loading sees an unchanged address
            // and does not start a second load.
            loadedUri = _navigationManager.Uri;
            request = new();
            error = null;
            if (Id.HasValue)
            {
                var result = await _timeManager.GetByIdAsync(Id.Value);
                if (result.Succeeded)
                {
                    // TimeProfile maps the fetched response into the request type the form edits;
                    // on failure request stays empty and error is set instead.
                    var mapper = new MapperConfiguration(c => c.AddProfile<TimeProfile>()).CreateMapper();
                    request = mapper.Map<TimeResponse, TimeRequest>(result.Data);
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
                // The id in the address decides which time is saved, e.g. /time/edit/7 saves time
                // 7 whatever the mapped data said.
                request.Id = Id.Value;
            }
            var result = Id.HasValue ? await _timeManager.EditAsync(request) : await _timeManager.AddAsync(request);
            if (result.Succeeded)
            {
                _navigationManager.NavigateTo("/times");
            }
            else
            {
                // The entered values stay in request, so the user can correct them and submit
                // again.
                error = result.Title;
            }
        }
    }
}

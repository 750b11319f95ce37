/*
 * Loads and saves one meeting hall through IMeetingHallManager. When the address changes,
 * OnParametersSetAsync resets the form. On an edit route it also fetches the hall and maps the
 * response into the request the form binds to. SubmitAsync then sends that request to EditAsync or
 * AddAsync, depending on whether the route carried an Id. It navigates away on success and
 * otherwise keeps the server's message in error.
 */
using AutoMapper;
using Microsoft.AspNetCore.Components;
using Microsoft.Extensions.Localization;
using Presentation.Client.Infrastructure.Managers.MeetingHall;
using Presentation.Client.Infrastructure.Mappings;
using Shared.Requests.Exhibition.MeetingHall;
using Shared.Resources;
using Shared.Responses.Exhibition.MeetingHall;

namespace Presentation.Client.Pages.Admin.MeetingHall
{
    /// <summary>Creates a meeting hall, or edits the one the route names; back to /meetinghalls on success.</summary>
    [Route("/meetinghall/create")]
    [Route("/meetinghall/edit/{Id:int}")]
    public partial class AddEdit
    {
        [Inject] private IMeetingHallManager _meetingHallManager { get; set; }
        [Inject] private NavigationManager _navigationManager { get; set; }
        [Inject] private IStringLocalizer<DisplayNameResource> NameLoc { get; set; }
        [Inject] private IStringLocalizer<CMSResource> CMSLoc { get; set; }

        [Parameter] public int? Id { get; set; }

        /// <summary>
        /// The object the form binds to. Each load replaces it with a new one rather than clearing
        /// it, so nothing typed for an earlier address survives.
        /// </summary>
        private MeetingHallRequest request = new();
        private string error;
        /// <summary>
        /// The address the form was last loaded for. It is null before the first load, so the first
        /// call always gets past the guard.
        /// </summary>
        private string loadedUri;

        protected override async Task OnParametersSetAsync()
        {
            // Parameters are set again on re-renders; the form is reset only when the address changes.
            if (loadedUri == _navigationManager.Uri)
            {
                return;
            }
            loadedUri = _navigationManager.Uri;
            request = new();
            // Clears a message left over from the previous address before any new fetch can set
            // one.
            error = null;
            if (Id.HasValue)
            {
                var result = await _meetingHallManager.GetByIdAsync(Id.Value);
                if (result.Succeeded)
                {
                    // The response and request are different types, and the profile maps one into
                    // the other. A fresh mapper is built on each edit load.
                    var mapper = new MapperConfiguration(c => c.AddProfile<MeetingHallProfile>()).CreateMapper();
                    request = mapper.Map<MeetingHallResponse, MeetingHallRequest>(result.Data);
                }
                else
                {
                    // If the fetch fails, the form stays empty and the server's title is shown in
                    // its place.
                    error = result.Title;
                }
            }
        }

        private async Task SubmitAsync()
        {
            if (Id.HasValue)
            {
                // The route value, not whatever the mapping produced, decides which hall is
                // edited. The request holds it as text, so 12 becomes "12".
                request.Id = Id.Value.ToString();
            }
            var result = Id.HasValue ? await _meetingHallManager.EditAsync(request) : await _meetingHallManager.AddAsync(request);
            if (result.Succeeded)
            {
                _navigationManager.NavigateTo("/meetinghalls");
            }
            else
            {
                // On failure the page stays put with the entered values, so the user can correct
                // them and resend.
                error = result.Title;
            }
        }
    }
}

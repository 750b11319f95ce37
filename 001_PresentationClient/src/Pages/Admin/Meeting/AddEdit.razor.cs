/*
 * Runs the online meeting form. Besides plain create and edit, one create address carries a
 * mentor's and a user's name and phone, which pre-fill the meeting name as "mentor - user" and add
 * two participants. OnParametersSetAsync rebuilds the request only when the address changes.
 * SubmitAsync sends it through a single AddEditAsync call, with the route Id set for an edit, then
 * returns to /meetings or shows the server's Title in error.
 */
using AutoMapper;
using Microsoft.AspNetCore.Components;
using Microsoft.Extensions.Localization;
using Presentation.Client.Infrastructure.Managers.Meeting;
using Presentation.Client.Infrastructure.Mappings;
using Shared.Requests.Exhibition.Meeting;
using Shared.Resources;
using Shared.Responses.Exhibition.Meeting;

namespace Presentation.Client.Pages.Admin.Meeting
{
    /// <summary>Creates an online meeting (from a mentorship registration, its name and participants come from the route), or edits the one the route names; back to /meetings on success.</summary>
    [Route("/meeting/create")]
    [Route("/meeting/create/{MentorName}/{MentorMobile}/{UserName}/{UserPhone}")]
    [Route("/meeting/edit/{Id:int}")]
    public partial class AddEdit
    {
        [Inject] private IMeetingManager _meetingManager { get; set; }
        [Inject] private NavigationManager _navigationManager { get; set; }
        [Inject] private IStringLocalizer<DisplayNameResource> NameLoc { get; set; }
        [Inject] private IStringLocalizer<CMSResource> CMSLoc { get; set; }

        [Parameter] public int? Id { get; set; }
        [Parameter] public string MentorName { get; set; }
        [Parameter] public string MentorMobile { get; set; }
        [Parameter] public string UserName { get; set; }
        [Parameter] public string UserPhone { get; set; }

        /// <summary>
        /// Participants starts as an empty list, so adding participants never meets null.
        /// </summary>
        private MeetingRequest request = new() { Participants = new() };
        private string error;
        private string loadedUri;

        protected override async Task OnParametersSetAsync()
        {
            // Parameters are set again on re-renders; the form is reset only when the address changes.
            if (loadedUri == _navigationManager.Uri)
            {
                return;
            }
            loadedUri = _navigationManager.Uri;
            request = new() { Participants = new() };
            error = null;
            // Only the four-segment create route sets MentorName, so its presence selects the
            // pre-filled case; for example, the names A and B give the meeting name "A - B".
            if (MentorName != null)
            {
                request.Name = MentorName + " - " + UserName;
                request.Participants.Add(new() { Name = MentorName, PhoneNumber = MentorMobile });
                request.Participants.Add(new() { Name = UserName, PhoneNumber = UserPhone });
            }
            if (Id.HasValue)
            {
                var result = await _meetingManager.GetByIdAsync(Id.Value);
                if (result.Succeeded)
                {
                    var mapper = new MapperConfiguration(c => c.AddProfile<MeetingProfile>()).CreateMapper();
                    // Replaces the whole request, including any pre-filled participants, with the
                    // loaded meeting.
                    request = mapper.Map<MeetingResponse, MeetingRequest>(result.Data);
                    // A loaded meeting with no participant list gets an empty one, so Participants
                    // is never null.
                    request.Participants ??= new();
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
                // This request takes a numeric id, so the route's value is copied in unchanged;
                // with no route Id it stays as built.
                request.Id = Id.Value;
            }
            var result = await _meetingManager.AddEditAsync(request);
            if (result.Succeeded)
            {
                _navigationManager.NavigateTo("/meetings");
            }
            else
            {
                error = result.Title;
            }
        }
    }
}

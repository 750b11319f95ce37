using AutoMapper;
using Microsoft.AspNetCore.Components;
using Microsoft.Extensions.Localization;
using Presentation.Client.Infrastructure.Managers.MeetingHall;
using Presentation.Client.Infrastructure.Managers.MeetingHallRoom;
using Presentation.Client.Infrastructure.Mappings;
using Shared.Requests.Exhibition.MeetingHallRoom;
using Shared.Resources;
using Shared.Responses.Exhibition.MeetingHall;
using Shared.Responses.Exhibition.MeetingHallRoom;

namespace Presentation.Client.Pages.Admin.MeetingHallRoom
{
    /// <summary>Creates a room in the hall chosen from a select (back to that hall's rooms), or edits the room the route names (back to /meetinghalls).</summary>
    [Route("/meetinghallroom/create")]
    [Route("/meetingHallRoom/edit/{Id:int}")]
    public partial class AddEdit
    {
        [Inject] private IMeetingHallRoomManager _meetingHallRoomManager { get; set; }
        [Inject] private IMeetingHallManager _meetingHallManager { get; set; }
        [Inject] private NavigationManager _navigationManager { get; set; }
        [Inject] private IStringLocalizer<DisplayNameResource> NameLoc { get; set; }
        [Inject] private IStringLocalizer<CMSResource> CMSLoc { get; set; }

        [Parameter] public int? Id { get; set; }

        private MeetingHallRoomRequest request = new();
        private List<MeetingHallResponse> halls = new();
        /// <summary>
        /// Used only when creating; the edit path never sets it.
        /// </summary>
        private int hallId;
        private string error;
        private string loadedUri;

        protected override async Task OnParametersSetAsync()
        {
            // Parameters are set again on re-renders; the form is reset only when the address changes.
            if (loadedUri == _navigationManager.Uri)
            {
                return;
            }
            // Stored before the await, so a second parameter set for the same address during the
            // load returns at once.
            loadedUri = _navigationManager.Uri;
            request = new();
            error = null;
            if (Id.HasValue)
            {
                var result = await _meetingHallRoomManager.GetByIdAsync(Id.Value);
                if (result.Succeeded)
                {
                    var mapper = new MapperConfiguration(c => c.AddProfile<MeetingHallRoomProfile>()).CreateMapper();
                    request = mapper.Map<MeetingHallRoomResponse, MeetingHallRoomRequest>(result.Data);
                }
                else
                {
                    error = result.Title;
                }
            }
            else
            {
                // Only the first page of 100 halls is offered, so a hall beyond it cannot be
                // chosen here.
                var result = await _meetingHallManager.GetAllAsync(1, 100);
                if (result.Succeeded)
                {
                    halls = result.Data.Items;
                    // Preselects the first hall so an untouched select still submits a real id;
                    // with no halls it stays 0.
                    hallId = halls.FirstOrDefault()?.Id ?? 0;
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
                request.Id = Id.Value.ToString();
            }
            // A new room takes its hall id beside the request; an edit sends the request alone.
            var result = Id.HasValue ? await _meetingHallRoomManager.EditAsync(request) : await _meetingHallRoomManager.AddAsync(request, hallId);
            if (result.Succeeded)
            {
                // After a create, goes to the chosen hall's rooms, e.g. hallId 4 gives
                // "/meetingHallRooms/4". After an edit hallId was never loaded, so it goes to
                // /meetinghalls.
                _navigationManager.NavigateTo(Id.HasValue ? "/meetinghalls" : "/meetingHallRooms/" + hallId);
            }
            else
            {
                error = result.Title;
            }
        }
    }
}

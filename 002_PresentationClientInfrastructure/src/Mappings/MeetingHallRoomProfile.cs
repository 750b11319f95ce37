/*
 * Registers a two-way map between MeetingHallRoomResponse and MeetingHallRoomRequest, so each
 * converts to the other.
 */
using Shared.Requests.Exhibition.MeetingHallRoom;
using Shared.Responses.Exhibition.MeetingHallRoom;

namespace Presentation.Client.Infrastructure.Mappings;

public class MeetingHallRoomProfile : Profile
{
    public MeetingHallRoomProfile()
    {
        CreateMap<MeetingHallRoomResponse, MeetingHallRoomRequest>().ReverseMap();
    }
}

/*
 * Registers a two-way map between MeetingHallResponse and MeetingHallRequest, so each converts to
 * the other.
 */
using Shared.Requests.Exhibition.MeetingHall;
using Shared.Responses.Exhibition.MeetingHall;

namespace Presentation.Client.Infrastructure.Mappings;

public class MeetingHallProfile : Profile
{
    public MeetingHallProfile()
    {
        CreateMap<MeetingHallResponse, MeetingHallRequest>().ReverseMap();
    }
}

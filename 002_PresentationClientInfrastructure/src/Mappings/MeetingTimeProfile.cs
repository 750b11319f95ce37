/*
 * Registers a two-way map between MeetingTimeResponse and MeetingTimeRequest, so each converts to
 * the other.
 */
using Shared.Requests.Exhibition.MeetingTime;
using Shared.Responses.Exhibition.MeetingTime;

namespace Presentation.Client.Infrastructure.Mappings;

public class MeetingTimeProfile : Profile
{
    public MeetingTimeProfile()
    {
        CreateMap<MeetingTimeResponse, MeetingTimeRequest>().ReverseMap();
    }
}

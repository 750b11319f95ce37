/*
 * Registers two two-way maps, one for the meeting response and request and one for the participant
 * pair.
 */
using Shared.Requests.Exhibition.Meeting;
using Shared.Responses.Exhibition.Meeting;

namespace Presentation.Client.Infrastructure.Mappings;

public class MeetingProfile : Profile
{
    public MeetingProfile()
    {
        CreateMap<MeetingResponse, MeetingRequest>().ReverseMap();
        CreateMap<ParticipantResponse, ParticipantRequest>().ReverseMap();
    }
}

/*
 * Registers a two-way map between MentorResponse and MentorRequest, pairing members by name.
 */
using Shared.Requests.Exhibition.Mentor;
using Shared.Responses.Exhibition.Mentor;

namespace Presentation.Client.Infrastructure.Mappings;

public class MentorProfile : Profile
{
    public MentorProfile()
    {
        CreateMap<MentorResponse, MentorRequest>().ReverseMap();
    }
}

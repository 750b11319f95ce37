/*
 * Registers a two-way map between MentorFieldResponse and MentorFieldRequest, so each converts to
 * the other by matching member names.
 */
using Shared.Requests.Exhibition.MentorField;
using Shared.Responses.Exhibition.MentorField;
using Shared.Responses.Exhibition.Mentor;
using Shared.Requests.Exhibition.Mentor;

namespace Presentation.Client.Infrastructure.Mappings;

public class MentorFieldProfile : Profile
{
    public MentorFieldProfile()
    {
        CreateMap<MentorFieldResponse, MentorFieldRequest>().ReverseMap();
    }
}

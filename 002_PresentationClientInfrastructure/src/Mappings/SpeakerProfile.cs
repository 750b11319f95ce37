/*
 * Registers a two-way map between SpeakerResponse and SpeakerRequest, pairing members by name.
 */
using Shared.Requests.Exhibition.Speaker;
using Shared.Responses.Exhibition.Speaker;

namespace Presentation.Client.Infrastructure.Mappings;

public class SpeakerProfile : Profile
{
    public SpeakerProfile()
    {
        CreateMap<SpeakerResponse, SpeakerRequest>().ReverseMap();
    }
}

/*
 * Registers a two-way map between FaqResponse and FaqRequest, pairing members by name.
 */
using Shared.Requests.Exhibition.Faq;
using Shared.Responses.Exhibition.Faq;

namespace Presentation.Client.Infrastructure.Mappings;

public class FaqProfile : Profile
{
    public FaqProfile()
    {
        CreateMap<FaqResponse, FaqRequest>().ReverseMap();
    }
}

/*
 * Registers a two-way map between UgcResponse and UgcRequest, pairing members by name.
 */
using Shared.Requests.Exhibition.Ugc;
using Shared.Responses.Exhibition.Ugc;

namespace Presentation.Client.Infrastructure.Mappings;

public class UgcProfile : Profile
{
    public UgcProfile()
    {
        CreateMap<UgcResponse, UgcRequest>().ReverseMap();
    }
}

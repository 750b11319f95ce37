/*
 * Registers a two-way map between DalsatecResponse and DalsatecRequest, pairing members by name.
 */
using Shared.Requests.Exhibition.Dalsatec;
using Shared.Responses.Exhibition.Dalsatec;

namespace Presentation.Client.Infrastructure.Mappings;

public class DalsatecProfile : Profile
{
    public DalsatecProfile()
    {
        CreateMap<DalsatecResponse, DalsatecRequest>().ReverseMap();
    }
}

/*
 * Registers a two-way map between BoothTypeResponse and BoothTypeRequest, so each converts to the
 * other.
 */
using Shared.Requests.Exhibition.BoothType;
using Shared.Responses.Exhibition.BoothType;

namespace Presentation.Client.Infrastructure.Mappings;

public class BoothTypeProfile : Profile
{
    public BoothTypeProfile()
    {
        CreateMap<BoothTypeResponse, BoothTypeRequest>().ReverseMap();
    }
}

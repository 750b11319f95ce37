/*
 * Registers a two-way map between DiscountCodeResponse and DiscountCodeRequest, so each converts
 * to the other.
 */
using Shared.Requests.Exhibition.DiscountCode;
using Shared.Responses.Exhibition.DiscountCode;

namespace Presentation.Client.Infrastructure.Mappings;

public class DiscountCodeProfile : Profile
{
    public DiscountCodeProfile()
    {
        CreateMap<DiscountCodeResponse, DiscountCodeRequest>().ReverseMap();
    }
}

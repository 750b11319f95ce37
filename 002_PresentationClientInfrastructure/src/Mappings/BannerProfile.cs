/*
 * Registers a two-way AutoMapper map between BannerResponse and BannerRequest, pairing members by
 * name.
 */
using Shared.Requests.Exhibition.Banner;
using Shared.Responses.Exhibition.Banner;

namespace Presentation.Client.Infrastructure.Mappings;

public class BannerProfile : Profile
{
    public BannerProfile()
    {
        CreateMap<BannerResponse, BannerRequest>().ReverseMap();
    }
}

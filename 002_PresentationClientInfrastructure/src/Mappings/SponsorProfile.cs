/*
 * Registers a two-way map between SponsorResponse and SponsorRequest, pairing members by name.
 */
using Shared.Requests.Exhibition.Sponsor;
using Shared.Responses.Exhibition.Sponsor;

namespace Presentation.Client.Infrastructure.Mappings;

public class SponsorProfile : Profile
{
    public SponsorProfile()
    {
        CreateMap<SponsorResponse, SponsorRequest>().ReverseMap();
    }
}

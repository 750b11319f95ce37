/*
 * Registers a two-way map between LocationResponse and LocationRequest, pairing members by name.
 */
using Shared.Requests.Exhibition.Location;
using Shared.Responses.Exhibition.Location;

namespace Presentation.Client.Infrastructure.Mappings;

public class LocationProfile : Profile
{
    public LocationProfile()
    {
        CreateMap<LocationResponse, LocationRequest>().ReverseMap();
    }
}

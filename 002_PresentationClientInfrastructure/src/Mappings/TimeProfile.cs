/*
 * Registers a two-way map between TimeResponse and TimeRequest, pairing members by name.
 */
using Shared.Requests.Exhibition.Time;
using Shared.Responses.Exhibition.Time;

namespace Presentation.Client.Infrastructure.Mappings;

public class TimeProfile : Profile
{
    public TimeProfile()
    {
        CreateMap<TimeResponse, TimeRequest>().ReverseMap();
    }
}

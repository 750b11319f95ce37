/*
 * Registers a two-way map between EventResponse and EventRequest, pairing members by name.
 */
using Shared.Requests.Exhibition.Event;
using Shared.Responses.Exhibition.Event;

namespace Presentation.Client.Infrastructure.Mappings;

public class EventProfile : Profile
{
    public EventProfile()
    {
        CreateMap<EventResponse, EventRequest>().ReverseMap();
    }
}

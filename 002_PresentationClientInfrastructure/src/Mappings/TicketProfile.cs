/*
 * Registers a two-way map between TicketResponse and TicketRequest, pairing members by name.
 */
using Shared.Requests.Exhibition.Ticket;
using Shared.Responses.Exhibition.Ticket;

namespace Presentation.Client.Infrastructure.Mappings;

public class TicketProfile : Profile
{
    public TicketProfile()
    {
        CreateMap<TicketResponse, TicketRequest>().ReverseMap();
    }
}

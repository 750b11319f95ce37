/*
 * Registers a two-way map between TicketPriceResponse and TicketPriceRequest, so each converts to
 * the other.
 */
using Shared.Requests.Exhibition.TicketPrice;
using Shared.Responses.Exhibition.TicketPrice;

namespace Presentation.Client.Infrastructure.Mappings;

public class TicketPriceProfile : Profile
{
    public TicketPriceProfile()
    {
        CreateMap<TicketPriceResponse, TicketPriceRequest>().ReverseMap();
    }
}

/*
 * Registers a two-way map between TicketGroupResponse and TicketGroupRequest, so each converts to
 * the other.
 */
using Shared.Requests.Exhibition.TicketGroup;
using Shared.Responses.Exhibition.TicketGroup;

namespace Presentation.Client.Infrastructure.Mappings;

public class TicketGroupProfile : Profile
{
    public TicketGroupProfile()
    {
        CreateMap<TicketGroupResponse, TicketGroupRequest>().ReverseMap();

    }
}

/*
 * Describes a ticket group by Id and _Fa/_En names and descriptions, and nests its TicketResponse
 * list, which is null until assigned.
 */
using Shared.Responses.Exhibition.Ticket;
namespace Shared.Responses.Exhibition.TicketGroup
{
    public class TicketGroupResponse
    {
        public string Name_Fa { get; set; }
        public string Name_En { get; set; }
        public int Id { get; set; }
        public List<TicketResponse> Tickets { get; set; }
        public string Description_En { get; set; }
        public string Description_Fa { get; set; }
    }
}

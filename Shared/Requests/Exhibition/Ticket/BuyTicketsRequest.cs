/*
 * A ticket group id and the chosen ticket ids; the list starts null.
 */
namespace Shared.Requests.Exhibition.Ticket
{
    public class BuyTicketsRequest
    {
        public int TicketGroupId { get; set; }
        public List<int> TicketIds { get; set; }
    }
}

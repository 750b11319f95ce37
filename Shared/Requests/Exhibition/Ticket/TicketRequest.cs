namespace Shared.Requests.Exhibition.Ticket
{
    public class TicketRequest
    {
        public int Id { get; set; }
    }
}

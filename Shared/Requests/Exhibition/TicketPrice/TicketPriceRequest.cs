namespace Shared.Requests.Exhibition.TicketPrice
{
    public class TicketPriceRequest
    {
        public int Id { get; set; }
    }
}

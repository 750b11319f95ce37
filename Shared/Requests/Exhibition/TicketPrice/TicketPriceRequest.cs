/*
 * A price per language over a span from StartDate to EndDate; both dates are non-nullable.
 */
namespace Shared.Requests.Exhibition.TicketPrice
{
    public class TicketPriceRequest
    {
        public int Id { get; set; }
        public decimal Price_Fa { get; set; }
        public decimal Price_En { get; set; }
        public DateTime StartDate { get; set; }
        public DateTime EndDate { get; set; }
    }
}

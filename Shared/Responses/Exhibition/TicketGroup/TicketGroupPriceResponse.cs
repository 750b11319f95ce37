/*
 * Pairs a TicketGroupId with its prices, where Price_Fa is an int but Price_En is a decimal.
 */
namespace Shared.Responses.Exhibition.TicketGroup
{
    public class TicketGroupPriceResponse
    {
        public int TicketGroupId { get; set; }
        public int Price_Fa { get; set; }
        public decimal Price_En { get; set; }
    }
}

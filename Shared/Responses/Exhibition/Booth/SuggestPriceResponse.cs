/*
 * Returns a suggested InvoiceResponse together with the decimal amounts PricePerMeter and
 * PriceFullMeter.
 */
using Shared.Responses.Exhibition.Payment;
namespace Shared.Responses.Exhibition.Booth
{
    public class SuggestPriceResponse
    {
        public InvoiceResponse SuggestInvoice { get; set; }
        public decimal PricePerMeter { get; set; }
        public decimal PriceFullMeter { get; set; }
    }
}

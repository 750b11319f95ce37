/*
 * Holds an invoice item's DiscountCodeResponse, which stays null unless it is assigned.
 */
using Shared.Responses.Exhibition.DiscountCode;
namespace Shared.Responses.Exhibition.Payment
{
    public class InvoiceItemResponse
    {
        public DiscountCodeResponse DiscountCode { get; set; }
    }
}

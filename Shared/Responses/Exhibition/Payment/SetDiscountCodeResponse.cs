/*
 * Reports an IsSuccess flag together with an InvoiceResponse.
 */
namespace Shared.Responses.Exhibition.Payment
{
    public class SetDiscountCodeResponse
    {
        public bool IsSuccess { get; set; }
        public InvoiceResponse Invoice { get; set; }
    }
}

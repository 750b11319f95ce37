/*
 * Carries a discount code string as OffCode.
 */
namespace Shared.Requests.Exhibition.Payment
{
    public class SetDiscountCodeRequest
    {
        public string OffCode { get; set; }
    }
}

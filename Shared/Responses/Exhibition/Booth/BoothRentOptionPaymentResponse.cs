/*
 * Pairs a payment entry's Id with its integer PaymentPolicy code.
 */
namespace Shared.Responses.Exhibition.Booth
{
    public class BoothRentOptionPaymentResponse
    {
        public int PaymentPolicy { get; set; }
        public int Id { get; set; }
    }
}

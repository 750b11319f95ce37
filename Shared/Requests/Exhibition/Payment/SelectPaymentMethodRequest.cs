/*
 * Holds the chosen payment id in PaymenetId, an int that defaults to 0.
 */
namespace Shared.Requests.Exhibition.Payment
{
    public class SelectPaymentMethodRequest
    {
        public int PaymenetId { get; set; }
    }
}

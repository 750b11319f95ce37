/*
 * Wraps one string, BankUrl, as the whole content of this response.
 */
namespace Shared.Responses.Exhibition.Payment
{
    public class GetBankUrlResponse
    {
        public string BankUrl { get; set; }
    }
}

/*
 * Returns one value, a Session string, as the entire response content.
 */
namespace Shared.Responses.Identity.OTP
{
    public class OTPRequestResponse
    {
        public string Session { get; set; }
    }
}

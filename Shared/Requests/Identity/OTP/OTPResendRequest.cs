/*
 * Carries only a Session string.
 */
namespace Shared.Requests.Identity.OTP
{
    public class OTPResendRequest
    {
        public string Session { get; set; }
    }
}

/*
 * Carries only a Session string, as OTPResendRequest does.
 */
namespace Shared.Requests.Identity.Register
{
    public class ResendRequest
    {
        public string Session { get; set; }
    }
}

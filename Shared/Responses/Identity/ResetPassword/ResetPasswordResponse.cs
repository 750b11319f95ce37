/*
 * Returns a Session string, as OTPRequestResponse and RegisterResponse also do.
 */
namespace Shared.Responses.Identity.ResetPassword
{
    public class ResetPasswordResponse
    {
        public string Session { get; set; }
    }
}

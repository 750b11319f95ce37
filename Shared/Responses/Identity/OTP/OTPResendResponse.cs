/*
 * Declares OTPResendResponse as a class without members that holds no data.
 */
namespace Shared.Responses.Identity.OTP
{
    public class OTPResendResponse
    {
    }
}

namespace Shared.Requests.Identity.OTP
{
    public class OTPVerifyRequest
    {
        public string Code { get; set; }
        public string Session { get; set; }
    }
}

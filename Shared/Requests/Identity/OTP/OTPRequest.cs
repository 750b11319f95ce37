namespace Shared.Requests.Identity.OTP
{
    public class OTPRequest
    {
        public string Mobile { get; set; }
    }
}

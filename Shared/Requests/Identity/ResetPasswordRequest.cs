namespace Shared.Requests.Identity
{
    public class ResetPasswordRequest
    {
        public string Password { get; set; }
        public string ConfirmPassword { get; set; }
        public string Session { get; set; }
        public string Token { get; set; }
    }
}

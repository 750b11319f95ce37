namespace Shared.Requests.Identity
{
    public class TokenRequest
    {
        public string Mobile { get; set; }
        public string Password { get; set; }
    }
}

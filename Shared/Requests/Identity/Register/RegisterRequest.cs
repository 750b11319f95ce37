namespace Shared.Requests.Identity.Register
{
    public class RegisterRequest
    {
        public string Mobile { get; set; }
    }
}

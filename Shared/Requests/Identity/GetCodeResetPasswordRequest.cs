namespace Shared.Requests.Identity
{
    public class GetCodeResetPasswordRequest
    {
        public string Mobile { get; set; }
    }
}

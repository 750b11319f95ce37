namespace Shared.Requests.Identity
{
    public class GetResetTokenRequest
    {
        public string Session { get; set; }
        public string Code { get; set; }
    }
}

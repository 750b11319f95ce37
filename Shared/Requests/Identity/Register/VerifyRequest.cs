namespace Shared.Requests.Identity.Register
{
    public class VerifyRequest
    {
        public string Code { get; set; }
        public string Session { get; set; }
    }
}

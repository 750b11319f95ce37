namespace Shared.Requests.Identity
{
    public class RegisterBasicInfoRequest
    {
        public string Session { get; set; }
        public string Language { get; set; }
    }
}

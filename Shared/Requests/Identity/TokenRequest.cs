namespace Shared.Requests.Identity
{
    public class TokenRequest
    {
    }
}

namespace Shared.Responses.Identity
{
    public class TokenWithUserResponse
    {
    }
}

/*
 * Returns a single Token string; ResetPasswordRequest also carries a Token string.
 */
namespace Shared.Responses.Identity
{
    public class GetResetTokenResponse
    {
        public string Token { get; set; }
    }
}

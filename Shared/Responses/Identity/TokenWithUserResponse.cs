/*
 * Pairs a Token and a RefreshToken with a UserResponse.
 */
namespace Shared.Responses.Identity
{
    public class TokenWithUserResponse
    {
        public string Token { get; set; }
        public string RefreshToken { get; set; }
        public UserResponse User { get; set; }
    }
}

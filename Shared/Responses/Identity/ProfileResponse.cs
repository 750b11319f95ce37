namespace Shared.Responses.Identity
{
    public class ProfileResponse
    {
        public UserProfileResponse Profile { get; set; }
    }
}

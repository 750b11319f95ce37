/*
 * Describes a user's profile: an avatar, a language, _Fa/_En names, a Mobile, an Email, a nullable
 * integer Gender, and nested UserProfileResponse details.
 */
namespace Shared.Responses.Identity
{
    public class ProfileResponse
    {
        public string Avatar { get; set; }
        public string Language { get; set; }
        public string FullName_Fa { get; set; }
        public string FullName_En { get; set; }
        public string Mobile { get; set; }
        public int? Gender { get; set; }
        public string Email { get; set; }
        public UserProfileResponse Profile { get; set; }
    }
}

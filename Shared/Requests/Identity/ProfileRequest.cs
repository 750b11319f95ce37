/*
 * Profile edit model; Gender is a nullable int, and Profile starts as a new UserProfileRequest, so
 * it is not null on a fresh instance.
 */
namespace Shared.Requests.Identity
{
    public class ProfileRequest
    {
        public string Avatar { get; set; }
        public string Language { get; set; }
        public string FullName_Fa { get; set; }
        public string FullName_En { get; set; }
        public string Mobile { get; set; }
        public int? Gender { get; set; }
        public string Email { get; set; }
        public UserProfileRequest Profile { get; set; } = new();
    }
}

/*
 * Builds identity account URLs on the Url.CoreApi base under api/identity/account rather than the
 * versioned v1 paths of the other routes.
 */
namespace Presentation.Client.Infrastructure.Routes
{
    public static class AccountEndpoint
    {
        public static string Register = $"{Url.CoreApi}/api/identity/account/register";
        public static string ChangePassword = $"{Url.CoreApi}/api/identity/account/changepassword";
        public static string UpdateProfile = $"{Url.CoreApi}/api/identity/account/updateprofile";
        public static string GetProfilePicture(string userId) => $"{Url.CoreApi}/api/identity/account/profile-picture/{userId}";
        /// <summary>
        /// Returns the same string as GetProfilePicture for the same userId.
        /// </summary>
        public static string UpdateProfilePicture(string userId) => $"{Url.CoreApi}/api/identity/account/profile-picture/{userId}";
        
    }
}

using System.ComponentModel.DataAnnotations;

namespace Shared.Requests.Identity
{
    public class ProfileRequest
    {
        [Required]
        public string Avatar { get; set; }
        public string Language { get; set; }
        public string FullName_Fa { get; set; }
        [Required]
        public string FullName_En { get; set; }
        [Required]
        public string Mobile { get; set; }
        [Required]
        public int? Gender { get; set; }
        [Required]
        public string Email { get; set; }
        public UserProfileRequest Profile { get; set; } = new();
    }
}

/*
 * Model for adding or editing a user; only Mobile is [Required], so Email, Password and the names
 * may be null.
 */
using System.ComponentModel.DataAnnotations;

namespace Shared.Requests.Identity
{
    public class AddEditUserRequest
    {
        public string FullName_Fa { get; set; }
        public string FullName_En { get; set; }
        [Required]
        public string Mobile { get; set; }
        public string Email { get; set; }
        public string Password { get; set; }
    }
}

/*
 * Password change form in which all three fields are [Required].
 */
using System.ComponentModel.DataAnnotations;

namespace Shared.Requests.Identity
{
    public class ChangePasswordRequest
    {
        [Required]
        public string Password { get; set; }
        [Required]
        public string NewPassword { get; set; }
        /// <summary>
        /// Compare requires ConfirmNewPassword to equal NewPassword exactly; a mismatch is reported
        /// on this property.
        /// </summary>
        [Required]
        [Compare(nameof(NewPassword))]
        public string ConfirmNewPassword { get; set; }
    }
}

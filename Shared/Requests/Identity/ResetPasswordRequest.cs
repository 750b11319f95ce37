/*
 * Carries a password and its confirmation; DataAnnotations validation fails unless both are
 * present and ConfirmPassword equals Password. Session and Token have no validation attributes.
 */
using System.ComponentModel.DataAnnotations;

namespace Shared.Requests.Identity
{
    public class ResetPasswordRequest
    {
        [Required]
        public string Password { get; set; }
        [Required]
        [Compare(nameof(Password))]
        public string ConfirmPassword { get; set; }
        public string Session { get; set; }
        public string Token { get; set; }
    }
}

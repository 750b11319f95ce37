/*
 * Carries Mobile and Password, both marked Required for DataAnnotations validation.
 */
using System.ComponentModel.DataAnnotations;

namespace Shared.Requests.Identity
{
    public class TokenRequest
    {
        [Required]
        public string Mobile { get; set; }
        [Required]
        public string Password { get; set; }
    }
}

/*
 * Holds a [Required] Mobile number string.
 */
using System.ComponentModel.DataAnnotations;

namespace Shared.Requests.Identity.OTP
{
    public class OTPRequest
    {
        [Required]
        public string Mobile { get; set; }
    }
}

/*
 * Pairs a [Required] Code with an optional Session string.
 */
using System.ComponentModel.DataAnnotations;

namespace Shared.Requests.Identity.OTP
{
    public class OTPVerifyRequest
    {
        [Required]
        public string Code { get; set; }
        public string Session { get; set; }
    }
}

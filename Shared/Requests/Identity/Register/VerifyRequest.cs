/*
 * Same shape as OTPVerifyRequest: a [Required] Code and an optional Session.
 */
using System.ComponentModel.DataAnnotations;

namespace Shared.Requests.Identity.Register
{
    public class VerifyRequest
    {
        [Required]
        public string Code { get; set; }
        public string Session { get; set; }
    }
}

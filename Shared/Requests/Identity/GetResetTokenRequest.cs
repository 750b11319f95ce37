/*
 * Carries a Session with no attribute and a [Required] Code.
 */
using System.ComponentModel.DataAnnotations;

namespace Shared.Requests.Identity
{
    public class GetResetTokenRequest
    {
        public string Session { get; set; }
        [Required]
        public string Code { get; set; }
    }
}

/*
 * Holds a [Required] Mobile string and nothing else.
 */
using System.ComponentModel.DataAnnotations;

namespace Shared.Requests.Identity
{
    public class GetCodeResetPasswordRequest
    {
        [Required]
        public string Mobile { get; set; }
    }
}

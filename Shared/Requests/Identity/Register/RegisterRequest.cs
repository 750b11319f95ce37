/*
 * Holds a [Required] Mobile string.
 */
using System.ComponentModel.DataAnnotations;

namespace Shared.Requests.Identity.Register
{
    public class RegisterRequest
    {
        [Required]
        public string Mobile { get; set; }
    }
}

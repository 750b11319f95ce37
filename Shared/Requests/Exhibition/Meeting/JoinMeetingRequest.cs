/*
 * Joining needs a non-blank Name; Code is optional.
 */
using System.ComponentModel.DataAnnotations;

namespace Shared.Requests.Exhibition.Meeting
{
    public class JoinMeetingRequest
    {
        [Required]
        public string Name { get; set; }
        public string Code { get; set; }
    }
}

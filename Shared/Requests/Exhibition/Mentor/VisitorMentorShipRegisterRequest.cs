/*
 * Registration of a visitor with a mentor: four [Required] Fa text fields, plus MentorId, which
 * carries no attribute and defaults to 0.
 */
using System.ComponentModel.DataAnnotations;

namespace Shared.Requests.Exhibition.Mentor
{
    public class VisitorMentorShipRegisterRequest
    {
        [Required]
        public string WorkAddress_Fa { get; set; }
        [Required]
        public string BusinessDescription_Fa { get; set; }
        [Required]
        public string BusinessStatus_Fa { get; set; }
        [Required]
        public string Activity_Fa { get; set; }
        public int MentorId { get; set; }
    }
}

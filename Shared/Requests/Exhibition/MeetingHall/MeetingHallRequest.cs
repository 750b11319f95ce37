/*
 * Meeting hall with a string Id and [Required] Fa and En names.
 */
using System.ComponentModel.DataAnnotations;

namespace Shared.Requests.Exhibition.MeetingHall
{
    public class MeetingHallRequest
    {
        public string Id { get; set; }
        [Required]
        public string Name_Fa { get; set; }
        [Required]
        public string Name_En { get; set; }
    }
}

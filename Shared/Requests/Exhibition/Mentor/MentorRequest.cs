/*
 * Mentor model; FullName_Fa and Mobile are [Required]. MeetingType is a plain int that defaults to
 * 0, and MentorFieldId is optional.
 */
using System.ComponentModel.DataAnnotations;

namespace Shared.Requests.Exhibition.Mentor
{
    public class MentorRequest
    {
        public int Id { get; set; }
        [Required]
        public string FullName_Fa { get; set; }
        public string FullName_En { get; set; }
        [Required]
        public string Mobile { get; set; }
        public int MeetingType { get; set; }
        public int? MentorFieldId { get; set; }
    }
}

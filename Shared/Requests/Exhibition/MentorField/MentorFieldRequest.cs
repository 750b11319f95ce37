/*
 * Mentor field with an int Id; Name_Fa is [Required] and Name_En is optional.
 */
using System.ComponentModel.DataAnnotations;

namespace Shared.Requests.Exhibition.MentorField
{
    public class MentorFieldRequest
    {
        public int Id { get; set; }
        [Required]
        public string Name_Fa { get; set; }
        public string Name_En { get; set; }
    }
}

/*
 * Speaker model; both full names, Mobile, Email, Avatar and Role are [Required], so a blank value
 * in any of them fails validation, while Company, LinkedIn, Expertise and the descriptions are
 * optional.
 */
using System.ComponentModel.DataAnnotations;

namespace Shared.Requests.Exhibition.Speaker
{
    public class SpeakerRequest
    {
        public int Id { get; set; }
        [Required]
        public string FullName_Fa { get; set; }
        [Required]
        public string FullName_En { get; set; }
        [Required]
        public string Mobile { get; set; }
        [Required]
        public string Email { get; set; }
        public string Company_Fa { get; set; }
        public string Company_En { get; set; }
        public string LinkedIn { get; set; }
        public string Expertise { get; set; }
        public string Description_Fa { get; set; }
        public string Description_En { get; set; }
        [Required]
        public string Avatar { get; set; }
        /// <summary>
        /// Role is nullable so that [Required] rejects an unset role; a plain int would pass with
        /// 0.
        /// </summary>
        [Required]
        public int? Role { get; set; }
    }
}

/*
 * Program model with [Required] Fa and En full names, a list of sub-programs and optional links.
 */
using System.ComponentModel.DataAnnotations;

namespace Shared.Requests.Exhibition.Program
{
    public class ProgramRequest
    {
        [Required]
        public string FullName_Fa { get; set; }
        [Required]
        public string FullName_En { get; set; }
        /// <summary>
        /// ExecutiveId, LocationId and TicketId are plain ints with no attribute, so 0 passes
        /// validation.
        /// </summary>
        public int ExecutiveId { get; set; }
        public int Id { get; set; }
        public List<SubProgramRequest> SubPrograms { get; set; }
        public string IframeLink { get; set; }
        public string InstagramLink { get; set; }
        public string RegistrationLink { get; set; }
        /// <summary>
        /// StartDate is nullable under [Required], so an unset date fails validation instead of
        /// passing as DateTime.MinValue.
        /// </summary>
        [Required]
        public DateTime? StartDate { get; set; }
        public int LocationId { get; set; }
        public int TicketId { get; set; }
    }
}

/*
 * Describes a program with its executor, start date, links, LocationId and TicketId. It carries
 * sub-programs twice: SubPrograms refers to speakers by integer, while Programs holds
 * SubProgramDetailResponse entries with the speakers in full.
 */
using Shared.Responses.Exhibition.Executive;
namespace Shared.Responses.Exhibition.Program
{
    public class ProgramResponse
    {
        public List<SubProgramResponse> SubPrograms { get; set; }
        public List<SubProgramDetailResponse> Programs { get; set; }
        public string Name_Fa { get; set; }
        public string Name_En { get; set; }
        public ExecutiveResponse Executor { get; set; }
        public int Id { get; set; }
        public DateTime? StartDate { get; set; }
        public string IframeLink { get; set; }
        public string InstagramLink { get; set; }
        public string RegistrationLink { get; set; }
        public int LocationId { get; set; }
        public int TicketId { get; set; }
    }
}

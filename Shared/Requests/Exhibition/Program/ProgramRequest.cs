namespace Shared.Requests.Exhibition.Program
{
    public class ProgramRequest
    {
        public string FullName_Fa { get; set; }
        public string FullName_En { get; set; }
        public int ExecutiveId { get; set; }
        public int Id { get; set; }
        public List<SubProgramRequest> SubPrograms { get; set; }
        public string IframeLink { get; set; }
        public string InstagramLink { get; set; }
        public string RegistrationLink { get; set; }
        public DateTime? StartDate { get; set; }
        public int LocationId { get; set; }
        public int TicketId { get; set; }
    }
}

namespace Shared.Requests.Exhibition.Mentor
{
    public class VisitorMentorShipRegisterRequest
    {
        public string WorkAddress_Fa { get; set; }
        public string BusinessDescription_Fa { get; set; }
        public string BusinessStatus_Fa { get; set; }
        public string Activity_Fa { get; set; }
        public int MentorId { get; set; }
    }
}

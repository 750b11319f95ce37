namespace Shared.Requests.Exhibition.Meeting
{
    public class JoinMeetingRequest
    {
        public string Name { get; set; }
        public string Code { get; set; }
    }
}

/*
 * Returns a meeting Url together with a RequireName flag.
 */
namespace Shared.Responses.Exhibition.Meeting
{
    public class JoinMeetingResponse
    {
        public bool RequireName { get; set; }
        public string Url { get; set; }
    }
}

/*
 * Summarizes a meeting by Name, StartDate, EndDate and an IsOnline flag.
 */
namespace Shared.Responses.Exhibition.Meeting
{
    public class MyMeetingResponse
    {
        public string Name { get; set; }
        public DateTime StartDate { get; set; }
        public DateTime EndDate { get; set; }
        public bool IsOnline { get; set; }
    }
}

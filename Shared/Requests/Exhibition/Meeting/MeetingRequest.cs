/*
 * Meeting model. Duration is a string, StartDate is a non-nullable DateTime that defaults to
 * DateTime.MinValue, and Participants starts null.
 */
namespace Shared.Requests.Exhibition.Meeting
{
    public class MeetingRequest
    {
        public int Id { get; set; }
        public string Name { get; set; }
        public string Duration { get; set; }
        public bool IsOnline { get; set; }
        public DateTime StartDate { get; set; }
        public List<ParticipantRequest> Participants { get; set; }
    }
}

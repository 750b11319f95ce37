/*
 * Describes a meeting by Id, Name, StartDate, an online flag and its participants. Duration is
 * typed as object, so it can hold a value of any type.
 */
namespace Shared.Responses.Exhibition.Meeting
{
    public class MeetingResponse
    {
        public int Id { get; set; }
        public string Name { get; set; }
        public object Duration { get; set; }
        public bool IsOnline { get; set; }
        public DateTime StartDate { get; set; }
        public List<ParticipantResponse> Participants { get; set; }
    }
}

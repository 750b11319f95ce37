namespace Shared.Requests.Exhibition.MeetingHallRoom
{
    public class MeetingHallRoomRequest
    {
        public string Id { get; set; }
    }
}

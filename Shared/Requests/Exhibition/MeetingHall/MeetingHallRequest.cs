namespace Shared.Requests.Exhibition.MeetingHall
{
    public class MeetingHallRequest
    {
        public string Id { get; set; }
    }
}

namespace Shared.Requests.Exhibition.MeetingHall
{
    public class MeetingHallRequest
    {
        public string Id { get; set; }
        public string Name_Fa { get; set; }
        public string Name_En { get; set; }
    }
}

namespace Shared.Responses.Exhibition.Event
{
    public class EventResponse
    {
        public int Id { get; set; }
        public string Title_En { get; set; }
        public string Title_Fa { get; set; }
    }
}

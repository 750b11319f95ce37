namespace Shared.Responses.Exhibition.Event
{
    public class EventResponse
    {
    }
}

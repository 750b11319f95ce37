namespace Shared.Requests.Exhibition.Meeting
{
    public class MeetingRequest
    {
    }
}

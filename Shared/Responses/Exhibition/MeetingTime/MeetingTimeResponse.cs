namespace Shared.Responses.Exhibition.MeetingTime
{
    public class MeetingTimeResponse
    {
    }
}

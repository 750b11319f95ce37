namespace Shared.Responses.Exhibition.MeetingHall
{
    public class MeetingHallResponse
    {
    }
}

namespace Shared.Responses.Exhibition.Meeting
{
    public class ParticipantResponse
    {
    }
}

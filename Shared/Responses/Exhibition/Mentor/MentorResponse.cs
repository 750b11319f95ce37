namespace Shared.Responses.Exhibition.Mentor
{
    public class MentorResponse
    {
    }
}

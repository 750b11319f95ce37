namespace Shared.Responses.Exhibition.MentorField
{
    public class MentorFieldResponse
    {
    }
}

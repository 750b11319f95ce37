namespace Shared.Requests.Exhibition.Mentor
{
    public class MentorRequest
    {
        public string Id { get; set; }
    }
}

namespace Shared.Requests.Exhibition.MentorField
{
    public class MentorFieldRequest
    {
        public string Id { get; set; }
    }
}

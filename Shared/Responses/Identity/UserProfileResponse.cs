namespace Shared.Responses.Identity
{
    public class UserProfileResponse
    {
        public List<object> Interests { get; set; }
    }
}

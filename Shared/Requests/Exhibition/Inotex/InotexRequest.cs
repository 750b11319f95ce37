namespace Shared.Requests.Exhibition.Inotex
{
    public class InotexRequest
    {
        public string Id { get; set; }
    }
}

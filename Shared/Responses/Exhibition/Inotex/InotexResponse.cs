namespace Shared.Responses.Exhibition.Inotex
{
    public class InotexResponse
    {
        public int Id { get; set; }
        public string Name_Fa { get; set; }
    }
}

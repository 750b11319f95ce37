/*
 * Inotex item with a name and description in Fa and En; Id is a string.
 */
namespace Shared.Requests.Exhibition.Inotex
{
    public class InotexRequest
    {
        public string Id { get; set; }
        public string Name_Fa { get; set; }
        public string Name_En { get; set; }
        public string Description_Fa { get; set; }
        public string Description_En { get; set; }
    }
}

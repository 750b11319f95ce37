/*
 * Describes one video by its title and source, each split into _Fa and _En strings.
 */
namespace Shared.Responses.Exhibition.Booth
{
    public class VirtualBoothVideoResponse
    {
        public string Title_Fa { get; set; }
        public string Title_En { get; set; }
        public string Src_Fa { get; set; }
        public string Src_En { get; set; }
    }
}

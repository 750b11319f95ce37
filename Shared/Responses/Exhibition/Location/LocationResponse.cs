/*
 * Holds a location's Id, its _Fa and _En names, and an Image string.
 */
namespace Shared.Responses.Exhibition.Location
{
    public class LocationResponse
    {
        public int Id { get; set; }
        public string Name_Fa { get; set; }
        public string Name_En { get; set; }
        public string Image { get; set; }
    }
}

namespace Shared.Requests.Exhibition.Location
{
    public class LocationRequest
    {
        public int Id { get; set; }
        public string Image { get; set; }
        public string Name_Fa { get; set; }
        public string Name_En { get; set; }
    }
}

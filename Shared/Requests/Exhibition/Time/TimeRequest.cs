namespace Shared.Requests.Exhibition.Time
{
    public class TimeRequest
    {
        public int Id { get; set; }
    }
}

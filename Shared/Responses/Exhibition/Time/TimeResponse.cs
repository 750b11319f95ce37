namespace Shared.Responses.Exhibition.Time
{
    public class TimeResponse
    {
        public object start { get; set; }
    }
}

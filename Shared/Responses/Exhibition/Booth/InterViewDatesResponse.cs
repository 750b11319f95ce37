namespace Shared.Responses.Exhibition.Booth
{
    public class InterViewDatesResponse
    {
        public IEnumerable<string> freeDays { get; set; }
    }
}

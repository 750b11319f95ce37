/*
 * A Start and End DateTime pair with an int Id.
 */
namespace Shared.Requests.Exhibition.Time
{
    public class TimeRequest
    {
        public int Id { get; set; }
        public DateTime Start { get; set; }
        public DateTime End { get; set; }
    }
}

/*
 * Describes a meeting time by Id, the decimal prices Price_Fa and Price_En, and a nullable Start
 * and End.
 */
namespace Shared.Responses.Exhibition.MeetingTime
{
    public class MeetingTimeResponse
    {
        public int Id { get; set; }
        public decimal Price_Fa { get; set; }
        public decimal Price_En { get; set; }
        public DateTime? Start { get; set; }
        public DateTime? End { get; set; }
    }
}

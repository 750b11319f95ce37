/*
 * Time slot with a price per language and an optional Start and End. Minutes are kept twice: as
 * the nullable ints DurationMinutes and BreakMinutes, and as the strings Duration and Break.
 */
namespace Shared.Requests.Exhibition.MeetingTime
{
    public class MeetingTimeRequest
    {
        public int Id { get; set; }
        public decimal Price_Fa { get; set; }
        public decimal Price_En { get; set; }
        public DateTime? Start { get; set; }
        public DateTime? End { get; set; }
        public int? DurationMinutes { get; set; }
        public int? BreakMinutes { get; set; }
        public string Break { get; set; }
        public string Duration { get; set; }
    }
}

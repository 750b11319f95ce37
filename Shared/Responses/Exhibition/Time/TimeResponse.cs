/*
 * Describes a time slot with a start, an end and an IsReserved flag. It can also nest a full
 * BoothResponse and carry an adminJoinCode string.
 */
using Shared.Responses.Exhibition.Booth;

namespace Shared.Responses.Exhibition.Time
{
    public class TimeResponse
    {
        public int Id { get; set; }
        public DateTime Start { get; set; }
        public DateTime End { get; set; }
        public bool IsReserved { get; set; }
        public BoothResponse Booth { get; set; }
        public string adminJoinCode { get; set; }
    }
}

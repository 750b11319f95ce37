/*
 * Pairs free days, given as strings, with a list of free TimeResponse slots.
 */
using Shared.Responses.Exhibition.Time;

namespace Shared.Responses.Exhibition.Booth
{
    public class InterViewDatesResponse
    {
        public IEnumerable<string> freeDays { get; set; }
        public List<TimeResponse> freeTimes { get; set; }
    }
}

/*
 * Attendee list filters; each is a nullable int that is null by default.
 */
namespace Shared.Requests.Exhibition.Attendee
{
    public class GetAllAttendeesRequest
    {
        public int? Province { get; set; }
        public int? Country { get; set; }
        public int? Interest { get; set; }
    }
}

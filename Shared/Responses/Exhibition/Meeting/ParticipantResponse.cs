/*
 * Holds a meeting participant's Name and PhoneNumber.
 */
namespace Shared.Responses.Exhibition.Meeting
{
    public class ParticipantResponse
    {
        public string Name { get; set; }
        public string PhoneNumber { get; set; }
    }
}

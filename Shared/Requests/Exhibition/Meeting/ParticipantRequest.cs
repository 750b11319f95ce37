/*
 * A participant's name and phone number, both plain strings.
 */
namespace Shared.Requests.Exhibition.Meeting
{
    public class ParticipantRequest
    {
        public string Name { get; set; }
        public string PhoneNumber { get; set; }
    }
}

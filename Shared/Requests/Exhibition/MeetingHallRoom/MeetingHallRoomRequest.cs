/*
 * Room with a string Id and Fa and En names, none of them required.
 */
namespace Shared.Requests.Exhibition.MeetingHallRoom
{
    public class MeetingHallRoomRequest
    {
        public string Id { get; set; }
        public string Name_Fa { get; set; }
        public string Name_En { get; set; }
    }
}

/*
 * Holds a meeting hall room's Id and its _Fa and _En names.
 */
namespace Shared.Responses.Exhibition.MeetingHallRoom
{
    public class MeetingHallRoomResponse
    {
        public int Id { get; set; }
        public string Name_Fa { get; set; }
        public string Name_En { get; set; }
    }
}

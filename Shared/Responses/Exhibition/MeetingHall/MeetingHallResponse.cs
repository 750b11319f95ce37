/*
 * Holds a meeting hall's Id and its _Fa and _En names.
 */
namespace Shared.Responses.Exhibition.MeetingHall
{
    public class MeetingHallResponse
    {
        public int Id { get; set; }
        public string Name_Fa { get; set; }
        public string Name_En { get; set; }
    }
}

/*
 * Holds a mentor field's Id and its _Fa and _En names.
 */
namespace Shared.Responses.Exhibition.MentorField
{
    public class MentorFieldResponse
    {
        public int Id { get; set; }
        public string Name_Fa { get; set; }
        public string Name_En { get; set; }
    }
}

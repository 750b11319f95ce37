/*
 * Describes a mentor: an Id, names in _Fa and _En, a Mobile, an integer MeetingType code and an
 * optional MentorFieldId.
 */
namespace Shared.Responses.Exhibition.Mentor
{
    public class MentorResponse
    {
        public int Id { get; set; }
        public string FullName_Fa { get; set; }
        public string Mobile { get; set; }
        public int MeetingType { get; set; }
        public string FullName_En { get; set; }
        public int? MentorFieldId { get; set; }
    }
}

/*
 * Describes a speaker. Names, company and description come in _Fa/_En pairs, along with a Mobile,
 * Email, LinkedIn, Expertise, Avatar and an optional SpeakerRoleId. SubProgramDetailResponse nests
 * this type, whereas SubProgramResponse lists speakers as integers.
 */
namespace Shared.Responses.Exhibition.Speaker
{
    public class SpeakerResponse
    {
        public int Id { get; set; }
        public string FullName_Fa { get; set; }
        public string FullName_En { get; set; }
        public int? SpeakerRoleId { get; set; }
        public string Mobile { get; set; }
        public string Email { get; set; }
        public string Company_Fa { get; set; }
        public string Company_En { get; set; }
        public string LinkedIn { get; set; }
        public string Expertise { get; set; }
        public string Description_Fa { get; set; }
        public string Description_En { get; set; }
        public string Avatar { get; set; }
    }
}

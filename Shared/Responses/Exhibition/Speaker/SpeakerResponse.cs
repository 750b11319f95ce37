namespace Shared.Responses.Exhibition.Speaker
{
    public class SpeakerResponse
    {
        public int Id { get; set; }
        public string FullName_Fa { get; set; }
        public string FullName_En { get; set; }
        public int? SpeakerRoleId { get; set; }
        public string Mobile { get; set; }
    }
}

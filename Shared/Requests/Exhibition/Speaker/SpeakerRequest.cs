namespace Shared.Requests.Exhibition.Speaker
{
    public class SpeakerRequest
    {
        public int Id { get; set; }
        public string FullName_Fa { get; set; }
        public string FullName_En { get; set; }
        public string Mobile { get; set; }
        public string Email { get; set; }
        public string Company_Fa { get; set; }
        public string Company_En { get; set; }
        public string LinkedIn { get; set; }
        public string Expertise { get; set; }
        public string Description_Fa { get; set; }
        public string Description_En { get; set; }
        public string Avatar { get; set; }
        public int? Role { get; set; }
    }
}

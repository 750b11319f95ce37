namespace Shared.Responses.Exhibition.BootcampRegistration
{
    public class BootcampRegistrationRequest
    {
        public int Id { get; set; }
        public int Type { get; set; }
        public string Background { get; set; }
        public string Icon { get; set; }
        public string Title { get; set; }
        public string Link { get; set; }
        public int? ParentId { get; set; }
        public bool CanRegisterAgain { get; set; }
        public int? RegistrationFormId { get; set; }
        public int? MembersCountInputId { get; set; }
        public int? RegistrationMembersFormId { get; set; }
    }
}

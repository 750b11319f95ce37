/*
 * One bootcamp registration entry: its Id, an optional ParentId, the ids of related forms and
 * inputs, display fields, and a flag for registering again. Background is typed object, so it
 * takes whatever shape the deserializer produces.
 */
namespace Shared.Requests.Exhibition.BootcampRegistration
{
    public class BootcampRegistrationResponse
    {
        public int? RegistrationFormId { get; set; }
        public string Link { get; set; }
        public int Id { get; set; }
        public int? Type { get; set; }
        public object Background { get; set; }
        public string Icon { get; set; }
        public string Title { get; set; }
        public int? ParentId { get; set; }
        public int? RegistrationMembersFormId { get; set; }
        public int? MembersCountInputId { get; set; }
        public bool CanRegisterAgain { get; set; }
    }
}

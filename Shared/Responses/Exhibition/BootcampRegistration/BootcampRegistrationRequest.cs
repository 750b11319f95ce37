/*
 * Carries a bootcamp entry for validation. Type, Background, Icon and Title are marked Required,
 * so a null Type fails validation even though it is declared nullable. Link, ParentId and the
 * three nullable integer ids are optional, and CanRegisterAgain is false unless it is set.
 */
using System.ComponentModel.DataAnnotations;

namespace Shared.Responses.Exhibition.BootcampRegistration
{
    public class BootcampRegistrationRequest
    {
        public int Id { get; set; }
        [Required]
        public int? Type { get; set; }
        [Required]
        public string Background { get; set; }
        [Required]
        public string Icon { get; set; }
        [Required]
        public string Title { get; set; }
        public string Link { get; set; }
        public int? ParentId { get; set; }
        public bool CanRegisterAgain { get; set; }
        public int? RegistrationFormId { get; set; }
        public int? MembersCountInputId { get; set; }
        public int? RegistrationMembersFormId { get; set; }
    }
}

/*
 * Model for the basic-info registration step; most fields are [Required], but Session, Language
 * and Firstname are not.
 */
using System.ComponentModel.DataAnnotations;

namespace Shared.Requests.Identity
{
    public class RegisterBasicInfoRequest
    {
        public string Session { get; set; }
        public string Language { get; set; }
        /// <summary>
        /// BirthDate is a string, so this type does not check its format.
        /// </summary>
        [Required]
        public string BirthDate { get; set; }
        /// <summary>
        /// Compare requires ConfirmPassword to equal Password and reports any mismatch on
        /// ConfirmPassword. It works by name, so Password being declared further down does not
        /// matter.
        /// </summary>
        [Required]
        [Compare(nameof(Password))]
        public string ConfirmPassword { get; set; }
        [Required]
        public string Degree { get; set; }
        [Required]
        public string Email { get; set; }
        public string Firstname { get; set; }
        [Required]
        public string Lastname { get; set; }
        [Required]
        public string Major { get; set; }
        [Required]
        public string NationalCode { get; set; }
        [Required]
        public string Password { get; set; }
    }
}

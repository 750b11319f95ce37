/*
 * Booth registration model checked through DataAnnotations. Here Name_En and Address_En are
 * [Required], while their Fa counterparts are optional.
 */
using System.ComponentModel.DataAnnotations;

namespace Shared.Requests.Exhibition.Booth
{
    public class RegisterBoothRequest
    {
        [Required]
        public string Logo { get; set; }
        public string Language { get; set; }
        public string Name_Fa { get; set; }
        [Required]
        public string Name_En { get; set; }
        public string About_Fa { get; set; }
        public string About_En { get; set; }
        [Required]
        public string Phone { get; set; }
        public string Fax { get; set; }
        public string Address_Fa { get; set; }
        [Required]
        public string Address_En { get; set; }
        /// <summary>
        /// CountryId is a plain int with no attribute, unlike the nullable required one in
        /// EditBoothRequest, so an unset country arrives as 0.
        /// </summary>
        public int CountryId { get; set; }
        public int? ProvinceId { get; set; }
        [Required]
        public string WebAddress { get; set; }
        [Required]
        public string Email { get; set; }
        public int TypeId { get; set; }
        public int? BoothFieldId { get; set; }
        public int RentOptionId { get; set; }
        public int? RentOptionVariant { get; set; }
        public bool? VariantRequirePavilionBuild { get; set; }
        /// <summary>
        /// Interests has no initializer and stays null until assigned.
        /// </summary>
        public List<int> Interests { get; set; }
        /// <summary>
        /// Law and FieldRequired are plain bools that default to false; no attribute requires Law
        /// to be true.
        /// </summary>
        public bool Law { get; set; }
        public bool FieldRequired { get; set; }
    }
}

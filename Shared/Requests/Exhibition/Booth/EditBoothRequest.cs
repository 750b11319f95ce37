/*
 * Booth edit model whose [Required] attributes are enforced by DataAnnotations validation. For
 * each required string, null, empty and whitespace-only values all fail.
 */
using System.ComponentModel.DataAnnotations;

namespace Shared.Requests.Exhibition.Booth
{
    public class EditBoothRequest
    {
        public int Id { get; set; }
        /// <summary>
        /// CountryId is nullable so that [Required] can reject a country that was never chosen; on
        /// a plain int, the default 0 would always pass.
        /// </summary>
        [Required]
        public int? CountryId { get; set; }
        /// <summary>
        /// TypeId and RentOptionId are plain ints with no attribute, so 0 passes validation.
        /// </summary>
        public int TypeId { get; set; }
        public int? ProvinceId { get; set; }
        public int? BoothFieldId { get; set; }
        public int RentOptionId { get; set; }
        public int? FinalMeter { get; set; }
        public double? FinalPrice { get; set; }
        [Required]
        public string Logo { get; set; }
        [Required]
        public string Name_Fa { get; set; }
        [Required]
        public string Name_En { get; set; }
        [Required]
        public string About_Fa { get; set; }
        public string Language { get; set; }
        public string About_En { get; set; }
        [Required]
        public string Phone { get; set; }
        public string Fax { get; set; }
        public string Address_Fa { get; set; }
        public string Address_En { get; set; }
        [Required]
        public string WebAddress { get; set; }
        [Required]
        public string Email { get; set; }
        public string Variant_MeterName_Fa { get; set; }
        public int Variant_Meter { get; set; }
        public bool? Variant_RequirePavilionBuild { get; set; }
        /// <summary>
        /// State is a nullable byte, so it holds a value from 0 to 255, or null.
        /// </summary>
        public byte? State { get; set; }
        public string Location { get; set; }
    }
}

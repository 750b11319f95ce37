/*
 * Carries a booth's full detail as one flat object. Only Owner is nested, and the chosen variant's
 * details are flattened into Variant_ properties instead of a nested variant object.
 */
namespace Shared.Responses.Exhibition.Booth
{
    public class EditBoothResponse
    {
        public BoothOwnerResponse Owner { get; set; }
        public int BoothType { get; set; }
        public int Country { get; set; }
        /// <summary>
        /// Field is nullable here, but BoothResponse declares Field as a non-nullable int.
        /// </summary>
        public int? Field { get; set; }
        public int? Province { get; set; }
        public int Id { get; set; }
        public int RentOptionId { get; set; }
        public int? FinalMeter { get; set; }
        /// <summary>
        /// FinalPrice is a double? here, so it can hold fractional values that the int? FinalPrice
        /// of BoothResponse cannot.
        /// </summary>
        public double? FinalPrice { get; set; }
        public string Logo { get; set; }
        public string Name_Fa { get; set; }
        public string Name_En { get; set; }
        public string About_Fa { get; set; }
        public string About_En { get; set; }
        public string Language { get; set; }
        public string Phone { get; set; }
        public string Fax { get; set; }
        public string Address_Fa { get; set; }
        public string Address_En { get; set; }
        public string WebAddress { get; set; }
        public string Email { get; set; }
        public string Variant_MeterName_Fa { get; set; }
        public int Variant_Meter { get; set; }
        public bool? Variant_RequirePavilionBuild { get; set; }
        /// <summary>
        /// State is a nullable byte, unlike the int State of BoothResponse, so copying it there
        /// needs a null check and a cast.
        /// </summary>
        public byte? State { get; set; }
        public string Location { get; set; }
    }
}

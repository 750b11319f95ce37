/*
 * Summarizes one booth. The owner, the rent option and the optional virtual-booth data are nested
 * objects, while Country, Field, State and BoothType are plain integers.
 */
namespace Shared.Responses.Exhibition.Booth
{
    public class BoothResponse
    {
        public VirtualBoothFullInfoResponse Virtual { get; set; }
        public string Logo { get; set; }
        public string Name_Fa { get; set; }
        public int BoothType { get; set; }
        public int? Province { get; set; }
        /// <summary>
        /// Id is nullable here, while EditBoothResponse declares its Id as a non-nullable int.
        /// </summary>
        public int? Id { get; set; }
        public int RentOptionId { get; set; }
        public string Variant_MeterName_Fa { get; set; }
        public BoothOwnerResponse Owner { get; set; }
        public DateTime RegisterDate { get; set; }
        public string Email { get; set; }
        public int Country { get; set; }
        public int Field { get; set; }
        public int State { get; set; }
        public BoothRentOptionResponse RentOption { get; set; }
        /// <summary>
        /// FinalMeter and FinalPrice are null until set, and FinalPrice is an int here but a
        /// double? in EditBoothResponse.
        /// </summary>
        public int? FinalMeter { get; set; }
        public int? FinalPrice { get; set; }
        public string Location { get; set; }
    }
}

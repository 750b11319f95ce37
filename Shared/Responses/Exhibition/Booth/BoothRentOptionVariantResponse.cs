/*
 * Describes a variant by Id, the integer values MeterName_Fa and MeterName_En, and a
 * RequirePavilionBuild flag.
 */
namespace Shared.Responses.Exhibition.Booth
{
    public class BoothRentOptionVariantResponse
    {
        public int Id { get; set; }
        public int MeterName_Fa { get; set; }
        public int MeterName_En { get; set; }
        public bool RequirePavilionBuild { get; set; }
    }
}

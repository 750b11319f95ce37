/*
 * Describes a rent option by Id and _Fa/_En names, and nests its variant and payment lists, which
 * stay null until assigned.
 */
namespace Shared.Responses.Exhibition.Booth
{
    public class BoothRentOptionResponse
    {
        public int Id { get; set; }
        public string Name_Fa { get; set; }
        public string Name_En { get; set; }
        public List<BoothRentOptionVariantResponse> Variants { get; set; }
        public List<BoothRentOptionPaymentResponse> Payments { get; set; }
    }
}

/*
 * Describes a discount code by Id, Code, names, an integer Percent and a decimal TotalCapacity.
 * The MustHave fields for booth type, ticket, ticket group and rent option are nullable, while
 * MustHaveUserId is a plain int that is 0 unless it is set.
 */
namespace Shared.Responses.Exhibition.DiscountCode
{
    public class DiscountCodeResponse
    {
        public int? MustHaveBoothTypeId { get; set; }
        public int? MustHaveTicketId { get; set; }
        public int? MustHaveTicketGroupId { get; set; }
        public int? MustHaveRentOptionId { get; set; }
        public string Code { get; set; }
        public int Id { get; set; }
        public string Name_Fa { get; set; }
        public string Name_En { get; set; }
        public string MustHaveCategory { get; set; }
        public int Percent { get; set; }
        public decimal TotalCapacity { get; set; }
        public int MustHaveUserId { get; set; }
    }
}

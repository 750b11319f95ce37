namespace Shared.Responses.Exhibition.DiscountCode
{
    public class DiscountCodeResponse
    {
        public int? MustHaveBoothTypeId { get; set; }
        public int? MustHaveTicketId { get; set; }
        public int? MustHaveTicketGroupId { get; set; }
        public int? MustHaveRentOptionId { get; set; }
        public string Code { get; set; }
    }
}

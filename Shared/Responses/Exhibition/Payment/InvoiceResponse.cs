/*
 * Describes an invoice and its items. The totals mix types: the pre-discount, discount and tax
 * totals are decimal, but the after-discount totals are nullable double, so any arithmetic between
 * them needs an explicit conversion.
 */
namespace Shared.Responses.Exhibition.Payment
{
    public class InvoiceResponse
    {
        public int Id { get; set; }
        public double? TotalPriceAfterDiscountAndTax { get; set; }
        public DateTime CreateDate { get; set; }
        public string Title { get; set; }
        public decimal TotalPriceNoDiscount { get; set; }
        public decimal TotalDiscount { get; set; }
        public double? TotalPriceAfterDiscount { get; set; }
        public decimal TotalTax { get; set; }
        public DateTime? PaidDate { get; set; }
        public int StatusId { get; set; }
        public int? UserId { get; set; }
        public List<InvoiceItemResponse> Items { get; set; }
    }
}

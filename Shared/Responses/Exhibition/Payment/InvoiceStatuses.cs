namespace Shared.Responses.Exhibition.Payment
{
    /// <summary>The states of an invoice, as InvoiceResponse.StatusId.</summary>
    public class InvoiceStatuses
    {
        public const int Created = 1;
        public const int Pending = 2;
        public const int Failed = 3;
        public const int Paid = 4;
    }
}

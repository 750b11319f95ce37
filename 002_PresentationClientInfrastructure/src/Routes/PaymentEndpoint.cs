/*
 * Builds registration, invoice, discount and bank-link URLs on Url.CoreApi. Fixed fields serve
 * calls without arguments, while the methods place paging values, filters and the invoice id into
 * the string on each call.
 */
namespace Presentation.Client.Infrastructure.Routes
{
    public static class PaymentEndpoint
    {
        public static string SelectPaymentMethod = $"{Url.CoreApi}/v1/fa/Register/SelectPaymentMethod";
        /// <summary>
        /// The query always includes includeNotPaid=true, so unpaid invoices are requested as well.
        /// </summary>
        public static string GetUserInvoices(int? page,int? size) => $"{Url.CoreApi}/v1/fa/User/Invoice/List?page={page}&size={size}&includeNotPaid=true";
        /// <summary>
        /// status and productType are inserted as given, and null values send empty parameters.
        /// </summary>
        public static string GetInvoices(int? page,int? size,string status,string productType) => $"{Url.CoreApi}/v1/fa/Admin/Invoice/Invoice/List?page={page}&size={size}&status={status}&productType={productType}";
        /// <summary>
        /// The code is escaped into the query; a null code sends an empty value.
        /// </summary>
        public static string SetDiscountCode(int? invoiceId,string code) => $"{Url.CoreApi}/v1/fa/Invoice/{invoiceId}/Discount/Try?code={Uri.EscapeDataString(code ?? string.Empty)}";
        public static string GetBankUrl = $"{Url.CoreApi}/v1/fa/Invoice/GetBankUrl";
        public static string GetBoothInvoices= $"{Url.CoreApi}/v1/fa/Booth/Invoices";
        public static string GetInvoiceById= $"{Url.CoreApi}/v1/fa/Invoice";
        public static string RequestSecondInvoice= $"{Url.CoreApi}/v1/fa/Register/RequestSecondInvoice";
    }
}

/*
 * Declares the client-side calls for invoices and payment. It covers choosing a payment method,
 * requesting a second invoice, a booth's invoices, a bank URL, a discount code, lookup by id, and
 * two paged listings.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Shared.Requests.Exhibition.Payment;
using Shared.Responses.Exhibition.Payment;
using Shared.Wrapper;

namespace Presentation.Client.Infrastructure.Managers.Payment
{
public interface IPaymentManager : IManager
{
    Task<IResult<InvoiceResponse>> SelectPaymentMethodAsync(SelectPaymentMethodRequest request);
    Task<IResult<InvoiceResponse>> RequestSecondInvoiceAsync();
    Task<IResult<List<InvoiceResponse>>> GetBoothInvoices(int boothId);
    /// <summary>
    /// The callback URL and invoice id go in as separate arguments, not as a request object.
    /// </summary>
    Task<IResult<GetBankUrlResponse>> GetBankUrlAsync(string CallbackUrl, int InvoiceId);
    Task<IResult<SetDiscountCodeResponse>> SetDiscountCodeAsync(int invoiceId, string code);
    Task<IResult<InvoiceResponse>> GetInvoiceByIdAsync(int invoiceId);
    Task<IResult<PaginatedList<InvoiceResponse>>> GetUserInvoices(int page, int size);
    /// <summary>
    /// Besides page and size, this listing takes a status string and a product type string.
    /// </summary>
    Task<IResult<PaginatedList<InvoiceResponse>>> GetInvoices(int page, int size, string status, string productType);
}
}

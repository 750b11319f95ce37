/*
 * Client-side gateway to the payment API. Each method sends one HTTP request through the injected
 * HttpClient and uses the To extension to turn the response into an IResult of the expected
 * invoice, bank-URL or discount type. Reads use GET and put ids, paging or filters in the URL.
 * Actions use POST, and only payment-method selection sends a typed request body.
 */
using Microsoft.Extensions.Localization;
using Presentation.Client.Infrastructure.Extensions;
using Presentation.Client.Infrastructure.Routes;
using Shared.Resources;
using Shared.Requests.Exhibition.Payment;
using Shared.Responses.Exhibition.Payment;
using Shared.Wrapper;
using System.Collections.Generic;
using System.Net.Http;
using System.Net.Http.Json;
using System.Text.Json;
using System.Threading.Tasks;

namespace Presentation.Client.Infrastructure.Managers.Payment;

public class PaymentManager : IPaymentManager, IManager
{
    private readonly HttpClient _httpClient;
    #region snippet_injectStringLocalizer
    private IStringLocalizer<CMSResource> _localizer;
    #endregion

    public PaymentManager(HttpClient httpClient, IStringLocalizer<CMSResource> localizer)
    {
        _httpClient = httpClient;
        _localizer = localizer;
    }

    public async Task<IResult<InvoiceResponse>> SelectPaymentMethodAsync(SelectPaymentMethodRequest request)
    {

        // The request object is serialized as JSON into the body, and the reply is read as an
        // InvoiceResponse.
        var result = await _httpClient.PostAsJsonAsync(PaymentEndpoint.SelectPaymentMethod, request);
        return await result.To<InvoiceResponse>();
    }

    public async Task<IResult<InvoiceResponse>> RequestSecondInvoiceAsync()
    {
        // A fixed JSON body is sent. The method takes no arguments, so the endpoint alone
        // identifies the action.
        var stringContent = JsonContent.Create("{}");
        var response = await _httpClient.PostAsync(PaymentEndpoint.RequestSecondInvoice, stringContent);
        return await response.To<InvoiceResponse>();
    }

    public async Task<IResult<GetBankUrlResponse>> GetBankUrlAsync(string CallbackUrl, int InvoiceId)
    {
        var stringContent = JsonContent.Create("{}");
        // Both values go into the query string as given. For example, CallbackUrl "done" with
        // InvoiceId 7 gives GetBankUrl + "?CallbackUrl=done&InvoiceId=7".
        var response = await _httpClient.PostAsync(PaymentEndpoint.GetBankUrl + $"?CallbackUrl={CallbackUrl}&InvoiceId={InvoiceId}", stringContent);
        return await response.To<GetBankUrlResponse>();
    }

    public async Task<IResult<SetDiscountCodeResponse>> SetDiscountCodeAsync(int invoiceId, string code)
    {

        var stringContent = JsonContent.Create("{}");
        // The PaymentEndpoint helper places the invoice id and code in the URL, so the fixed body
        // carries nothing specific to the call.
        var response = await _httpClient.PostAsync(PaymentEndpoint.SetDiscountCode(invoiceId, code), stringContent);
        return await response.To<SetDiscountCodeResponse>();
    }

    public async Task<IResult<List<InvoiceResponse>>> GetBoothInvoices(int boothId)
    {
        // The booth id goes in the query string. For example, 5 gives GetBookInvoices +
        // "?boothId=5"; the reply is a plain list, not a paginated one.
        var response = await _httpClient.GetAsync(PaymentEndpoint.GetBoothInvoices + $"?boothId={boothId}");
        return await response.To<List<InvoiceResponse>>();
    }

    public async Task<IResult<PaginatedList<InvoiceResponse>>> GetUserInvoices(int page, int size)
    {
        var response = await _httpClient.GetAsync(PaymentEndpoint.GetUserInvoices(page, size));
        return await response.To<PaginatedList<InvoiceResponse>>();
    }

    public async Task<IResult<PaginatedList<InvoiceResponse>>> GetInvoices(int page, int size, string status, string productType)
    {
        // PaymentEndpoint.GetInvoices builds the URL from the paging values and the status and
        // product-type filters.
        var response = await _httpClient.GetAsync(PaymentEndpoint.GetInvoices(page, size, status, productType));
        return await response.To<PaginatedList<InvoiceResponse>>();
    }

    public async Task<IResult<InvoiceResponse>> GetInvoiceByIdAsync(int invoiceId)
    {
        // The id is appended as a path segment. For example, 42 gives GetInvoiceById + "/42".
        var response = await _httpClient.GetAsync(PaymentEndpoint.GetInvoiceById + $"/{invoiceId}");
        return await response.To<InvoiceResponse>();
    }
}

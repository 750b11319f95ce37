/*
 * Shows all invoices of the booth in the route as a single page of the shared list. GetData
 * ignores the requested page, fetches the booth's invoices and wraps them in a PaginatedList sized
 * to their count. It then re-renders so ListComponent receives them.
 */
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.Extensions.Localization;
using Presentation.Client.Components.CrudComponents;
using Presentation.Client.Infrastructure.Managers.Payment;
using Shared.Resources;
using Shared.Responses.Exhibition.Payment;
using Shared.Wrapper;

namespace Presentation.Client.Pages.Admin.Payment
{
    /// <summary>Lists the invoices of booth {Id} on one page; each row opens the invoice.</summary>
    [Authorize]
    [Route("/booth/payments/{Id:int}")]
    public partial class BoothPayments
    {
        [Inject] private IPaymentManager _paymentManager { get; set; }
        [Inject] private IStringLocalizer<DisplayNameResource> NameLoc { get; set; }
        [Inject] private IStringLocalizer<CMSResource> CMSLoc { get; set; }

        /// <summary>
        /// Not nullable. The route accepts only an int, so a value is always present.
        /// </summary>
        [Parameter] public int Id { get; set; }

        private ListComponent<InvoiceResponse> listComponent;
        private InvoiceResponse item = new();
        private PaginatedList<InvoiceResponse> data = new();

        private async Task GetData(string search, int curPage, int pageSize, string sortDir, string sortColumnName)
        {
            // Only the booth Id is sent. Search, page and sort arguments play no part.
            var result = await _paymentManager.GetBoothInvoices(Id);
            if (result.Succeeded)
            {
                // The whole list becomes page 1. For example, 7 invoices give PageSize 7 and
                // TotalCount 7, and no invoices give 0 for both.
                data = new PaginatedList<InvoiceResponse> { Items = result.Data, PageNumber = 1, PageSize = result.Data.Count, TotalCount = result.Data.Count };
                // Re-renders so the wrapped list reaches ListComponent.
                StateHasChanged();
            }
        }
    }
}

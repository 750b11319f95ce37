/*
 * Feeds the paged invoice table. On every request from ListComponent, GetData calls GetInvoices
 * with the page number and size plus the current status and productType filters. It then
 * re-renders so the table receives the new page.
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
    /// <summary>Lists every invoice, filtered by status and product type; each row opens the invoice.</summary>
    [Authorize]
    [Route("/admin/payments")]
    public partial class Index
    {
        [Inject] private IPaymentManager _paymentManager { get; set; }
        [Inject] private IStringLocalizer<DisplayNameResource> NameLoc { get; set; }
        [Inject] private IStringLocalizer<CMSResource> CMSLoc { get; set; }

        private ListComponent<InvoiceResponse> listComponent;
        private InvoiceResponse item = new();
        private PaginatedList<InvoiceResponse> data = new();
        /// <summary>
        /// Sent as they stand at each GetData call. Both are null until set.
        /// </summary>
        private string status;
        private string productType;

        private async Task GetData(string search, int curPage, int pageSize, string sortDir, string sortColumnName)
        {
            // A failed call leaves data as it was.
            var result = await _paymentManager.GetInvoices(curPage, pageSize, status, productType);
            if (result.Succeeded)
            {
                data = result.Data;
                // The page must re-render for the new data to reach the child list.
                StateHasChanged();
            }
        }
    }
}

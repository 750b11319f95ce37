/*
 * Lists the signed-in user's invoices one page at a time. GetData takes a page request and asks
 * the payment manager for that page of the user's invoices. Only a successful answer replaces data
 * and re-renders, so a failed call leaves the previous page on screen.
 */
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.Extensions.Localization;
using Presentation.Client.Components.CrudComponents;
using Presentation.Client.Infrastructure.Managers.Payment;
using Shared.Resources;
using Shared.Responses.Exhibition.Payment;
using Shared.Wrapper;

namespace Presentation.Client.Pages.User
{
    /// <summary>Lists the signed-in user's own invoices; each row opens the invoice to view or pay it.</summary>
    [Authorize]
    [Route("/user/payments")]
    public partial class Payments
    {
        [Inject] private IPaymentManager _paymentManager { get; set; }
        [Inject] private IStringLocalizer<DisplayNameResource> NameLoc { get; set; }
        [Inject] private IStringLocalizer<CMSResource> CMSLoc { get; set; }

        private ListComponent<InvoiceResponse> listComponent;
        private InvoiceResponse item = new();
        /// <summary>
        /// Starts as an empty list, so the page can render before the first load answers.
        /// </summary>
        private PaginatedList<InvoiceResponse> data = new();

        private async Task GetData(string search, int curPage, int pageSize, string sortDir, string sortColumnName)
        {
            var result = await _paymentManager.GetUserInvoices(curPage, pageSize);
            if (result.Succeeded)
            {
                data = result.Data;
                StateHasChanged();
            }
        }
    }
}

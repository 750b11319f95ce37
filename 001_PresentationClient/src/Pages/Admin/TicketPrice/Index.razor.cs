/*
 * Shows an admin page that lists the prices of one ticket, whose id comes from the route, with
 * links to create and edit prices and a button to delete them. BuildRenderTree hands a
 * ListComponent the current page of data, the GetData loader and three render fragments for the
 * filter buttons, the table header and the rows. GetData fetches a page through the ticket price
 * manager and replaces the data field. Deleting takes two steps: DeleteItem stores the row id and
 * opens a Confirm dialog, and the dialog's answer reaches ConfirmDelete, which deletes that id and
 * asks the list to refresh.
 */
using AutoMapper;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.JSInterop;
using Presentation.Client.Infrastructure.Managers.BootcampRegistration;
using Presentation.Client.Infrastructure.Managers.Booth;
using Presentation.Client.Infrastructure.Managers.Form;
using Presentation.Client.Infrastructure.Managers.Payment;
using Shared.Requests.Exhibition.Booth;
using Shared.Responses.Exhibition.Booth;
using Shared.Responses.Exhibition.TicketPrice;
using System;
using System.Net.Http;
using System.Threading.Tasks;

namespace Presentation.Client.Pages.Admin.TicketPrice
{
    [Authorize]
    [Route("/ticketPrices/{ticketId:int}")]
    public partial class Index : ComponentBase
    {

		#region Parameters
		/// <summary>
		/// Filled from the int-constrained route segment; it scopes the list query, the delete call
		/// and the create and edit links to one ticket.
		/// </summary>
		[Parameter]
		public int TicketId { get; set; }
		#endregion

		/// <summary>
		/// Assigned by the reference capture in BuildRenderTree, so it stays null until the page
		/// has rendered once.
		/// </summary>
		private Components.CrudComponents.Confirm deleteConfirmation { get; set; }

        /// <summary>
        /// Captured reference; RenderRows reads rows from its Data rather than from the data field
        /// below.
        /// </summary>
        private Components.CrudComponents.ListComponent<TicketPriceResponse> listComponent;
        private TicketPriceResponse item = new();
        /// <summary>
        /// GetData replaces this whole object each time a page loads; it starts empty so the first
        /// render has something to pass to the list.
        /// </summary>
        private global::Shared.Wrapper.PaginatedList<TicketPriceResponse> data = new();

        #region Inject
        [Inject]
        Presentation.Client.Infrastructure.Managers.Form.ITicketPriceManager _ticketPriceManager { get; set; }
        [Inject]
        Presentation.Client.Infrastructure.Managers.BootcampRegistration.IBootcampRegistrationManager _bootcampRegistrationManager { get; set; }
        [Inject]
        Presentation.Client.Infrastructure.Managers.Payment.IPaymentManager _paymentManager { get; set; }
        [Inject]
        Presentation.Client.Infrastructure.Managers.Booth.IBoothManager _boothManager { get; set; }
        [Inject]
        Presentation.Client.Infrastructure.Managers.Form.IFormManager _formManager { get; set; }
        [Inject]
        Presentation.Client.Infrastructure.Managers.Identity.Users.IUserManager _userManager { get; set; }
        [Inject]
        Presentation.Client.Infrastructure.Managers.Identity.Roles.IRoleManager _roleManager { get; set; }
        [Inject]
        Presentation.Client.Infrastructure.Managers.Preferences.PreferenceManager _preferenceManager { get; set; }
        [Inject]
        Presentation.Client.Infrastructure.Managers.Interceptors.IHttpInterceptorManager _interceptor { get; set; }
        [Inject]
        HttpClient _httpClient { get; set; }
        [Inject]
        Microsoft.AspNetCore.Authorization.IAuthorizationService _authorizationService { get; set; }
        [Inject]
        Presentation.Client.Infrastructure.Authentication.BlazorHeroStateProvider _stateProvider { get; set; }
        [Inject]
        Blazored.LocalStorage.ILocalStorageService _localStorage { get; set; }
        [Inject]
        NavigationManager _navigationManager { get; set; }
        [Inject]
        Presentation.Client.Infrastructure.Managers.Identity.Account.IAccountManager _accountManager { get; set; }
        [Inject]
        Presentation.Client.Infrastructure.Managers.Identity.Authentication.IAuthenticationManager _authenticationManager { get; set; }
        [Inject]
        Microsoft.Extensions.Localization.IStringLocalizer<global::Shared.Resources.MenuResource> MenuLoc { get; set; }
        [Inject]
        Microsoft.Extensions.Localization.IStringLocalizer<global::Shared.Resources.ErrorMessageResource> ErrorLoc { get; set; }
        [Inject]
        Microsoft.Extensions.Localization.IStringLocalizer<global::Shared.Resources.Exhibition.BoothResource> BoothLoc { get; set; }
        [Inject]
        Microsoft.Extensions.Localization.IStringLocalizer<global::Shared.Resources.DisplayNameResource> NameLoc { get; set; }
        [Inject]
        Microsoft.Extensions.Localization.IStringLocalizer<global::Shared.Resources.CMSResource> CMSLoc { get; set; }
        [Inject]
        IJSRuntime JS { get; set; }
        #endregion

        #region Markup
        /// <summary>
        /// NameLoc localizes each key into a header label; the order must match the AddCell calls
        /// in RenderRows, or the columns will not line up with their headers.
        /// </summary>
        private static readonly string[] headerKeys = { "Id", "Price_Fa", "Price_En", "StartDate", "EndDate" };

        /// <summary>
        /// The sequence numbers are fixed literals rather than counters, because Blazor diffs the
        /// tree by source position and needs the same number at the same place on every render.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "card card-xl-stretch mb-xl-8");

            builder.OpenElement(2, "div");
            builder.AddAttribute(3, "class", "card-header ");
            builder.AddContent(4, CMSLoc["RecordsList"].Value);
            builder.CloseElement();

            builder.OpenElement(5, "div");
            builder.AddAttribute(6, "class", "card-body");
            builder.OpenComponent<Components.CrudComponents.ListComponent<TicketPriceResponse>>(7);
            builder.AddAttribute(8, "Item", item);
            builder.AddAttribute(9, "Data", data);
            // The loader has five parameters (search, page, page size, sort direction and sort
            // column) to fit the list component's callback type, although GetData uses only the
            // page and the page size.
            builder.AddAttribute(10, "GetData", new Func<string, int, int, string, string, Task>(GetData));
            builder.AddAttribute(11, "FilterContent", (RenderFragment)RenderButtons);
            builder.AddAttribute(12, "TableHeader", (RenderFragment)RenderTableHeader);
            builder.AddAttribute(13, "RowTemplate", (RenderFragment)RenderRows);
            builder.AddComponentReferenceCapture(14, value => listComponent = (Components.CrudComponents.ListComponent<TicketPriceResponse>)value);
            builder.CloseComponent();
            builder.CloseElement();

            builder.CloseElement();

            builder.OpenComponent<Components.CrudComponents.Confirm>(15);
            // Connects the dialog's yes/no answer to ConfirmDelete, which does the actual delete.
            builder.AddAttribute(16, "ConfirmationChanged", EventCallback.Factory.Create<bool>(this, ConfirmDelete));
            builder.AddAttribute(17, "ConfirmationTitle", CMSLoc["Confirm delete"].Value);
            builder.AddAttribute(18, "ConfirmationMessage", CMSLoc["Are you sure you want to delete?"].Value);
            builder.AddComponentReferenceCapture(19, value => deleteConfirmation = (Components.CrudComponents.Confirm)value);
            builder.CloseComponent();
        }

        private void RenderButtons(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "col-md-1 mb-2");
            builder.OpenElement(2, "a");
            builder.AddAttribute(3, "class", "btn btn-hero-success");
            // Carries the ticket id to the create page; for example, TicketId 7 gives
            // "/ticketPrice/create/7".
            builder.AddAttribute(4, "href", "/ticketPrice/create/" + TicketId.ToString());
            builder.AddMarkupContent(5, "مورد جدید ");
            builder.CloseElement();
            builder.CloseElement();
        }

        private void RenderTableHeader(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "tr");
            // The same sequence numbers repeat on each pass of the loop, which Blazor allows
            // because they come from the same source positions.
            foreach (var key in headerKeys)
            {
                builder.OpenElement(1, "th");
                builder.AddAttribute(2, "class", "sort-th");
                builder.AddContent(3, NameLoc[key].Value);
                builder.CloseElement();
            }
            builder.OpenElement(4, "th");
            builder.AddContent(5, CMSLoc["Action"].Value);
            builder.CloseElement();
            builder.CloseElement();
        }

        private void RenderRows(RenderTreeBuilder builder)
        {
            // Renders no rows while the list component has no data yet.
            if (listComponent.Data == null)
                return;

            foreach (var row in listComponent.Data.Items)
            {
                builder.OpenElement(0, "tr");
                AddCell(builder, 1, row.Id);
                AddCell(builder, 2, row.Price_Fa);
                AddCell(builder, 3, row.Price_En);
                AddCell(builder, 4, row.StartDate);
                AddCell(builder, 5, row.EndDate);

                builder.OpenElement(6, "td");
                builder.OpenElement(7, "a");
                builder.AddAttribute(8, "class", "btn btn-warning  btn-icon  mb-2");
                // The edit link names the price row in the path and passes the ticket in the
                // query; for example, row 12 of ticket 7 gives "/ticketPrice/edit/12?ticketId=7".
                builder.AddAttribute(9, "href", "/ticketPrice/edit/" + row.Id.ToString() + "?ticketId=" + TicketId.ToString());
                builder.AddAttribute(10, "title", CMSLoc["Edit"].Value);
                builder.AddMarkupContent(11, "<i class=\"fa fa-pencil\"></i>");
                builder.CloseElement();
                builder.OpenElement(12, "a");
                builder.AddAttribute(13, "class", "btn btn-danger  btn-icon  mb-2");
                // The lambda captures this iteration's row, so each delete button passes its own
                // row's id.
                builder.AddAttribute(14, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => DeleteItem(row.Id)));
                builder.AddAttribute(15, "title", CMSLoc["Delete"].Value);
                builder.AddMarkupContent(16, "<i class=\"fa fa-trash\"></i>");
                builder.CloseElement();
                builder.CloseElement();

                builder.CloseElement();
            }
        }

        /// <summary>
        /// The region gives each cell its own sequence space, so the inner numbers 0 and 1 do not
        /// collide with the row's numbers 6 to 16 or with the other cells.
        /// </summary>
        private static void AddCell(RenderTreeBuilder builder, int sequence, object value)
        {
            builder.OpenRegion(sequence);
            builder.OpenElement(0, "td");
            builder.AddContent(1, value);
            builder.CloseElement();
            builder.CloseRegion();
        }
        #endregion

        /// <summary>
        /// The search text and sort arguments are ignored, so the server returns rows in its own
        /// order. On failure, data keeps the previous page and no message is shown.
        /// </summary>
        private async Task GetData(string search, int curPage, int pageSize, string sortDir, string sortColumnName)
        {
            var result = await _ticketPriceManager.GetAllAsync(curPage, pageSize,TicketId);
            if (result.Succeeded)
            {
                data = result.Data;
                // Needed because the call finishes after an await from the list's callback, so the
                // page must re-render to pass the new data down.
                StateHasChanged();
            }
        }

        /// <summary>
        /// Holds the id chosen by DeleteItem until the dialog answers; a second click before
        /// answering overwrites it.
        /// </summary>
        int selectedId { get; set; }
        protected void DeleteItem(int Id)
        {
            selectedId = Id;
            // Only opens the dialog; nothing is deleted until ConfirmDelete gets true.
            deleteConfirmation.Show();
        }

        /// <summary>
        /// A false answer does nothing, and a failed delete leaves the list as it is without
        /// reporting an error.
        /// </summary>
        protected async Task ConfirmDelete(bool deleteConfirmed)
        {
            if (deleteConfirmed)
            {
                var response = await _ticketPriceManager.DeleteAsync(selectedId,TicketId);
                if (response.Succeeded)
                {
                    // Reloads the list only after a successful delete, so the removed row
                    // disappears.
                    await listComponent.RefreshData();
                }
            }
        }
    }
}

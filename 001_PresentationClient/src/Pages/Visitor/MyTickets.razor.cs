/*
 * Renders an authorized page listing the signed-in visitor's purchased tickets beside a paged
 * table of their payment invoices. OnInitializedAsync loads the tickets once and reads the
 * language code, then sets loaded, and until then BuildRenderTree draws only a spinner. The
 * invoice table is a ListComponent that calls back into GetData whenever it needs a page, and
 * GetData stores the result in the data field that is passed back to that component. Column
 * headers and the print label come from localizers, while the section titles and the back link
 * switch between Persian and English text on the lan value.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Security.Claims;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Routing;
using Microsoft.Extensions.Localization;
using Blazored.LocalStorage;
using Presentation.Client.Components.CrudComponents;
using Presentation.Client.Infrastructure.Authentication;
using Presentation.Client.Infrastructure.Managers.Booth;
using Presentation.Client.Infrastructure.Managers.BootcampRegistration;
using Presentation.Client.Infrastructure.Managers.Payment;
using Presentation.Client.Infrastructure.Managers.Identity.Account;
using Presentation.Client.Infrastructure.Managers.Identity.Authentication;
using Presentation.Client.Infrastructure.Managers.Identity.Roles;
using Presentation.Client.Infrastructure.Managers.Identity.Users;
using Presentation.Client.Infrastructure.Managers.Preferences;
using Microsoft.JSInterop;
using Presentation.Client.Infrastructure.Managers.Interceptors;
using Shared.Resources;
using Shared.Resources.Exhibition;
using Shared.Wrapper;
using ErrorMessageResource = Shared.Resources.ErrorMessageResource;
using IResult = Shared.Wrapper.IResult;
using System.Net.Http;
using Shared.Responses.Exhibition.Ticket;
using Presentation.Client.Infrastructure.Managers.Form;
using Shared.Responses.Exhibition.Payment;

namespace Presentation.Client.Pages.Visitor
{
	[Route("/visitor/mytickets")]
	[Authorize]
    [Layout(typeof(Client.Shared.EmptyLayout))]
    public class MyTickets : ComponentBase
    {
		[Inject] private ITicketGroupManager _ticketGroupManager { get; set; }
		[Inject] private ITicketManager _ticketManager { get; set; }
        [Inject] private IBootcampRegistrationManager _bootcampRegistrationManager { get; set; }
        [Inject] private IPaymentManager _paymentManager { get; set; }
        [Inject] private IBoothManager _boothManager { get; set; }
        [Inject] private IFormManager _formManager { get; set; }
        [Inject] private IUserManager _userManager { get; set; }
        [Inject] private IRoleManager _roleManager { get; set; }
        [Inject] private PreferenceManager _preferenceManager { get; set; }
        [Inject] private IHttpInterceptorManager _interceptor { get; set; }
        [Inject] private HttpClient _httpClient { get; set; }
        [Inject] private IAuthorizationService _authorizationService { get; set; }
        [Inject] private BlazorHeroStateProvider _stateProvider { get; set; }
        [Inject] private ILocalStorageService _localStorage { get; set; }
        [Inject] private NavigationManager _navigationManager { get; set; }
        [Inject] private IAccountManager _accountManager { get; set; }
        [Inject] private IAuthenticationManager _authenticationManager { get; set; }
        [Inject] private IStringLocalizer<MenuResource> MenuLoc { get; set; }
        [Inject] private IStringLocalizer<ErrorMessageResource> ErrorLoc { get; set; }
        [Inject] private IStringLocalizer<BoothResource> BoothLoc { get; set; }
        [Inject] private IStringLocalizer<DisplayNameResource> NameLoc { get; set; }
        [Inject] private IStringLocalizer<CMSResource> CMSLoc { get; set; }
        [Inject] private IJSRuntime JS { get; set; }

		/// <summary>
		/// Set by the reference capture in BuildRenderTree once the child component exists; the row
		/// template reads the invoices from this reference's Data rather than from the data field.
		/// </summary>
		private ListComponent<InvoiceResponse> listComponent;

		/// <summary>
		/// Stays false until OnInitializedAsync has finished, and BuildRenderTree returns after the
		/// spinner while it is false.
		/// </summary>
		public bool loaded { get; set; }
        /// <summary>
        /// Language code taken from the CMS localizer; only the exact value "fa" selects the
        /// Persian texts, and any other value, including null, selects English.
        /// </summary>
        public string lan { get; set; }

		/// <summary>
		/// Loads the tickets before the language code is read, so the page stays on the spinner
		/// until both are known and loaded is set last.
		/// </summary>
		protected override async Task OnInitializedAsync()
        {
			// Called once with the fixed arguments 1 and 100; this component makes no other ticket
			// request, so the list shows only what this single call returns.
			var ticketRes = await _ticketManager.GetUserTicketsAsync(1, 100);
			// On failure tickets keeps its field initializer value and no error is shown, so the
			// page renders the empty-ticket row.
			if (ticketRes.Succeeded)
			{
				tickets = ticketRes.Data;
			}
			lan = CMSLoc["Lan"];
			loaded = true;
        }

		/// <summary>
		/// Starts as an empty list so BuildRenderTree has something to read when the ticket request
		/// fails.
		/// </summary>
		PaginatedList<TicketResponse> tickets = new PaginatedList<TicketResponse>();
		/// <summary>
		/// Handed to ListComponent as its Item parameter; this page never changes it.
		/// </summary>
		InvoiceResponse item { get; set; } = new InvoiceResponse();
		/// <summary>
		/// Filled by GetData and passed to ListComponent as Data on each render.
		/// </summary>
		PaginatedList<InvoiceResponse> data = new PaginatedList<InvoiceResponse>();

		/// <summary>
		/// Matches the Func&lt;string, int, int, string, string, Task&gt; shape that ListComponent
		/// expects for GetData; search, sortDir and sortColumnName are ignored, and only curPage
		/// and pageSize reach the invoice request.
		/// </summary>
		private async Task GetData(string search, int curPage, int pageSize, string sortDir, string sortColumnName)
		{
			IResult<PaginatedList<InvoiceResponse>> response = await _paymentManager.GetUserInvoices(curPage, pageSize);
			if (response.Succeeded)
			{
				data = response.Data;
				// Re-renders this page so the new data is passed down as the child's Data
				// parameter; on failure the previous page of invoices stays in place.
				StateHasChanged();
			}
		}

		/// <summary>
		/// Sequence numbers are fixed literals, one per source position, and repeat on each loop
		/// pass; Blazor diffs renders by them, so new frames need their own constant numbers and
		/// must not be computed at run time.
		/// </summary>
		protected override void BuildRenderTree(RenderTreeBuilder builder)
		{
			builder.AddMarkupContent(0, "<link rel=\"stylesheet\" href=\"/css/panel.css?ver=2\">\r\n");
			builder.AddMarkupContent(1, "<style>\r\n\t.ticket-icon {\r\n\t\tcolor: #fcb715;\r\n\t\tmargin-left: 10px;\r\n\t\tposition: relative;\r\n\t\ttop: 2px;\r\n\t}\r\n</style>");

			// Returning here skips the container, the ticket list and ListComponent, so GetData
			// cannot be called before loading ends.
			if (!loaded)
			{
				builder.AddMarkupContent(2, "<br>\r\n\t<br>\r\n\t");
				builder.AddMarkupContent(3, "<h4 class=\"text-center\"><i class=\"fa fa-spinner fa-spin \"></i></h4>");
				return;
			}

			builder.AddMarkupContent(4, "<br>\r\n\t");
			builder.OpenElement(5, "div");
			builder.AddAttribute(6, "class", "container");
			builder.AddAttribute(7, "style", "z-index:2; position:relative;");

			builder.OpenElement(8, "div");
			builder.AddAttribute(9, "class", "text-left");
			// The logout link is a NavLink whose label is built in the ChildContent fragment,
			// combining an icon with the localized LogOut text.
			builder.OpenComponent<NavLink>(10);
			builder.AddAttribute(11, "class", "nav-link");
			builder.AddAttribute(12, "href", "logout");
			builder.AddAttribute(13, "style", "color: #3f4254;font-weight: 700;font-size: 16px;display: inline-block;");
			builder.AddAttribute(14, "ChildContent", (RenderFragment)(link =>
			{
				link.AddMarkupContent(15, "<span class=\"oi oi-account-logout\" aria-hidden=\"true\"></span> ");
				link.AddContent(16, (string)MenuLoc["LogOut"]);
			}));
			builder.CloseComponent();
			builder.CloseElement();

			builder.AddMarkupContent(17, "\r\n\r\n\r\n\t\t");
			builder.AddMarkupContent(18, "<div class=\"header text-center\"><img src=\"/images/logo.png?ver=2\" class=\"img-responsive\" style=\"max-width: 250px; display: inline-block;\"></div>\r\n\r\n\t\t");

			builder.OpenElement(19, "div");
			builder.AddAttribute(20, "class", "text-center");
			// Only the exact code "fa" picks the Persian link text; every other value picks the
			// English one.
			if (lan == "fa")
			{
				builder.AddMarkupContent(21, "<a class=\"btn-yellow-dalsatec\" href=\"/visitor/panel\">بازگشت به پنل بازدید کننده</a>");
			}
			else
			{
				builder.AddMarkupContent(22, "<a class=\"btn-yellow-dalsatec\" href=\"/visitor/panel\">Enter the visitor panel</a>");
			}
			builder.CloseElement();

			builder.AddMarkupContent(23, "\r\n\t\t<br>\r\n\t\t");
			builder.OpenElement(24, "div");
			builder.AddAttribute(25, "class", "row");

			builder.OpenElement(26, "div");
			builder.AddAttribute(27, "class", "col-md-3");
			builder.OpenElement(28, "h5");
			if (lan == "fa")
			{
				builder.AddMarkupContent(29, "\tامکانات بلیت\r\n");
			}
			else
			{
				builder.AddMarkupContent(30, "Tickets purchased\r\n");
			}
			builder.CloseElement();
			builder.AddMarkupContent(31, "\r\n\t\t\t\t<hr>\r\n\t\t\t\t");
			builder.OpenElement(32, "div");
			builder.AddAttribute(33, "class", "table-responsive");
			builder.OpenElement(34, "table");
			builder.AddAttribute(35, "class", "table");
			builder.OpenElement(36, "tbody");
			// Any() checks the unfiltered items, so if every ticket is hidden the table body has
			// no rows and no placeholder.
			if (tickets.Items.Any())
			{
				// Tickets whose IsHidden is true are left out of the list.
				foreach (var ticket in tickets.Items.Where(r => !r.IsHidden).ToList())
				{
					builder.OpenElement(37, "tr");
					builder.OpenElement(38, "td");
					builder.AddMarkupContent(39, "<i class=\"fa fa-ticket ticket-icon\"></i>");
					if (lan == "fa")
					{
						builder.AddContent(40, ticket.Name_Fa);
					}
					else
					{
						builder.AddContent(41, ticket.Name_En);
					}
					builder.CloseElement();
					builder.CloseElement();
				}
			}
			else
			{
				// This placeholder row is the same fixed Persian text whatever lan holds.
				builder.AddMarkupContent(42, "<tr><td colspan=\"3\">\r\n\t\t\t\t\t\t\t\t\t\tهنوز بلیتی خریداری نشده است\r\n\t\t\t\t\t\t\t\t\t</td></tr>");
			}
			// Closes, in order, tbody, table, the table-responsive div and the col-md-3 column
			// opened above.
			builder.CloseElement();
			builder.CloseElement();
			builder.CloseElement();
			builder.CloseElement();

			builder.AddMarkupContent(43, "\r\n\t\t\t<div class=\"col-md-1\"></div>\r\n\t\t\t");
			builder.OpenElement(44, "div");
			builder.AddAttribute(45, "class", "col-md-8");
			builder.OpenElement(46, "h5");
			if (lan == "fa")
			{
				builder.AddMarkupContent(47, "\tتراکنش ها\r\n");
			}
			else
			{
				builder.AddMarkupContent(48, "Payments\r\n");
			}
			builder.CloseElement();
			builder.AddMarkupContent(49, "\r\n\t\t\t\t<hr>\r\n\t\t\t\t");

			// The invoice table delegates paging to ListComponent, which receives the current
			// data, the GetData callback, and the header and row fragments.
			builder.OpenComponent<ListComponent<InvoiceResponse>>(50);
			builder.AddAttribute(51, "ShowSearch", false);
			builder.AddAttribute(52, "Item", item);
			builder.AddAttribute(53, "Data", data);
			builder.AddAttribute(54, "GetData", new Func<string, int, int, string, string, Task>(GetData));
			builder.AddAttribute(55, "TableHeader", (RenderFragment)(header =>
			{
				header.OpenElement(56, "tr");
				header.OpenElement(57, "th");
				header.AddContent(58, (string)NameLoc["Id"]);
				header.CloseElement();
				header.AddMarkupContent(59, "\r\n\t\t\t\t\t\t\t");
				header.OpenElement(60, "th");
				header.AddContent(61, (string)NameLoc["Title"]);
				header.CloseElement();
				header.AddMarkupContent(62, "\r\n\t\t\t\t\t\t\t");
				header.OpenElement(63, "th");
				header.AddContent(64, (string)NameLoc["TotalPriceAfterDiscountAndTax"]);
				header.CloseElement();
				header.AddMarkupContent(65, "\r\n\t\t\t\t\t\t\t");
				header.OpenElement(66, "th");
				header.AddContent(67, (string)NameLoc["PaidDate"]);
				header.CloseElement();
				header.AddMarkupContent(68, "\r\n\t\t\t\t\t\t\t");
				header.OpenElement(69, "th");
				header.AddContent(70, (string)NameLoc["PaymentStatus"]);
				header.CloseElement();
				header.AddMarkupContent(71, "\r\n\t\t\t\t\t\t\t");
				header.OpenElement(72, "th");
				header.AddContent(73, (string)CMSLoc["Action"]);
				header.CloseElement();
				header.CloseElement();
			}));
			builder.AddAttribute(74, "RowTemplate", (RenderFragment)(rows =>
			{
				// The rows come from the child's own Data, which is the data field passed in
				// above, and nothing is drawn while it is null.
				if (listComponent.Data != null)
				{
					foreach (var invoice in listComponent.Data.Items)
					{
						rows.OpenElement(75, "tr");
						rows.OpenElement(76, "td");
						rows.AddContent(77, invoice.Id);
						rows.CloseElement();
						rows.AddMarkupContent(78, "\r\n\t\t\t\t\t\t\t\t");
						rows.OpenElement(79, "td");
						rows.AddContent(80, invoice.Title);
						rows.CloseElement();
						rows.AddMarkupContent(81, "\r\n\t\t\t\t\t\t\t\t");
						rows.OpenElement(82, "td");
						// N0 adds group separators and drops decimals, so 1500000 shows as
						// "1,500,000" under a culture that groups with commas, followed by the
						// fixed rial suffix.
						rows.AddContent(83, string.Format("{0:N0}", invoice.TotalPriceAfterDiscountAndTax));
						rows.AddMarkupContent(84, " ریال");
						rows.CloseElement();
						rows.AddMarkupContent(85, "\r\n\t\t\t\t\t\t\t\t");
						rows.OpenElement(86, "td");
						// The cast to object gives both branches of the conditional one type, a
						// DateTime or the not-yet-paid text.
						rows.AddContent(87, invoice.PaidDate.HasValue ? (object)invoice.PaidDate.Value : "هنوز پرداخت نشده");
						rows.CloseElement();
						rows.AddMarkupContent(88, "\r\n\t\t\t\t\t\t\t\t");
						rows.OpenElement(89, "td");
						// Three separate checks: Created and Failed draw the same red badge, Paid
						// draws a green one, and any other status leaves the cell empty.
						if (invoice.StatusId == InvoiceStatuses.Created)
						{
							rows.AddMarkupContent(90, "<div class=\"btn btn-danger\" style=\"cursor: initial !important;\">نا موفق</div>");
						}
						if (invoice.StatusId == InvoiceStatuses.Failed)
						{
							rows.AddMarkupContent(91, "<div class=\"btn btn-danger\" style=\"cursor: initial !important;\">نا موفق</div>");
						}
						if (invoice.StatusId == InvoiceStatuses.Paid)
						{
							rows.AddMarkupContent(92, "<div class=\"btn btn-success\" style=\"cursor: initial !important;\">موفق</div>");
						}
						rows.CloseElement();
						rows.AddMarkupContent(93, "\r\n\t\t\t\t\t\t\t\t");
						rows.OpenElement(94, "td");
						rows.OpenElement(95, "a");
						rows.AddAttribute(96, "class", "btn btn-success");
						// Each row links to the invoice page by the invoice Id, with the label
						// from the CMS localizer.
						rows.AddAttribute(97, "href", "/invoice/" + invoice.Id.ToString());
						rows.AddMarkupContent(98, "<i class=\"fa fa-print\"></i> ");
						rows.AddContent(99, (string)CMSLoc["Print"]);
						rows.CloseElement();
						rows.CloseElement();
						rows.CloseElement();
					}
				}
			}));
			// Captures the ListComponent instance into listComponent so the row template can read
			// its Data.
			builder.AddComponentReferenceCapture(100, component => listComponent = (ListComponent<InvoiceResponse>)component);
			builder.CloseComponent();

			// Closes the col-md-8 column, the row and the outer container, in that order.
			builder.CloseElement();
			builder.CloseElement();
			builder.CloseElement();
		}
	}
}

/*
 * Blazor page where a signed-in visitor picks tickets from ticket groups, gets an invoice, can
 * apply a discount code, and is sent to a bank payment page before coming back through the payment
 * routes. OnInitializedAsync loads the visitor's purchased tickets, the ticket groups with their
 * prices and the ticket list, and also the invoice when the route reports success. BuildRenderTree
 * is written by hand and picks one view from shared state: JustMessage, PaymentStatus and whether
 * invoice is set. A group's buy button runs PaymentRequest, which fills invoice and so switches
 * the view to RenderInvoice. That view's form and pay button call SetDiscountCode and
 * RedirectToBank, and all three methods set and clear the shared requesting flag.
 */
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Routing;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.Extensions.Localization;
using Microsoft.JSInterop;
using Presentation.Client.Infrastructure.Authentication;
using Presentation.Client.Infrastructure.Managers.BootcampRegistration;
using Presentation.Client.Infrastructure.Managers.Booth;
using Presentation.Client.Infrastructure.Managers.Form;
using Presentation.Client.Infrastructure.Managers.Identity.Account;
using Presentation.Client.Infrastructure.Managers.Identity.Authentication;
using Presentation.Client.Infrastructure.Managers.Identity.Roles;
using Presentation.Client.Infrastructure.Managers.Identity.Users;
using Presentation.Client.Infrastructure.Managers.Interceptors;
using Presentation.Client.Infrastructure.Managers.Payment;
using Presentation.Client.Infrastructure.Managers.Preferences;
using Shared.Requests.Exhibition.Payment;
using Shared.Requests.Exhibition.Ticket;
using Shared.Resources;
using Shared.Resources.Exhibition;
using Shared.Responses.Exhibition.Payment;
using Shared.Responses.Exhibition.Ticket;
using Shared.Responses.Exhibition.TicketGroup;
using Shared.Wrapper;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Net.Http;
using System.Threading.Tasks;

namespace Presentation.Client.Pages.Visitor
{
	/// <summary>
	/// Three routes reach the page: the plain one for choosing tickets, and two payment-return
	/// shapes that bind InvoiceId, PaymentStatus and optionally RefNumber. Whenever PaymentStatus
	/// comes from a route, InvoiceId comes with it, which OnInitializedAsync relies on when it
	/// reads InvoiceId.Value.
	/// </summary>
	[Authorize]
	[Route("/visitor/tickets")]
    [Route("/visitor/tickets/payment/{invoiceId:int}/{paymentStatus:int}")]
	[Route("/visitor/tickets/payment/{invoiceId:int}/{paymentStatus:int}/{refNumber}")]
	[Layout(typeof(Shared.EmptyLayout))]
	public class Tickets : ComponentBase
	{
		#region Parameters
		
		/// <summary>
		/// These lists start as empty objects rather than null, so rendering can run before
		/// OnInitializedAsync finishes; several render paths still null-check their Items.
		/// </summary>
		PaginatedList<TicketGroupResponse> ticketGroups = new PaginatedList<TicketGroupResponse>();
		PaginatedList<TicketResponse> tickets = new PaginatedList<TicketResponse>();
		PaginatedList<TicketResponse> userTickets = new PaginatedList<TicketResponse>();
		/// <summary>
		/// Flattened price entries of every group, filled by one GetAllPricesAsync call per group;
		/// RenderTicketGroups finds a group's price by its TicketGroupId.
		/// </summary>
		PaginatedList<TicketGroupPriceResponse> prices = new PaginatedList<TicketGroupPriceResponse>();
		/// <summary>
		/// Null until a purchase or the payment-return route supplies one; once non-null, it moves
		/// the main view from the ticket grid to RenderInvoice.
		/// </summary>
		InvoiceResponse invoice { get; set; }
		/// <summary>
		/// Set only when at least one group's prices load successfully; until then BuildRenderTree
		/// shows nothing but the stylesheet and a spinner.
		/// </summary>
		public bool loaded { get; set; }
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
        [Inject] private Blazored.LocalStorage.ILocalStorageService _localStorage { get; set; }
        [Inject] private NavigationManager _navigationManager { get; set; }
        [Inject] private IAccountManager _accountManager { get; set; }
        [Inject] private IAuthenticationManager _authenticationManager { get; set; }
        /// <summary>
        /// While true, BuildRenderTree shows the registration-success message in place of every
        /// other main view.
        /// </summary>
        public bool JustMessage { get; set; } = true;
        [Inject] private IStringLocalizer<MenuResource> MenuLoc { get; set; }
        [Inject] private IStringLocalizer<ErrorMessageResource> ErrorLoc { get; set; }
        [Inject] private IStringLocalizer<BoothResource> BoothLoc { get; set; }
        [Inject] private IStringLocalizer<DisplayNameResource> NameLoc { get; set; }
        [Inject] private IStringLocalizer<CMSResource> CMSLoc { get; set; }
        [Inject] private IJSRuntime JS { get; set; }
		/// <summary>
		/// Group chosen by the last PaymentRequest; RenderInvoice reads its names for the heading.
		/// </summary>
		public TicketGroupResponse selectedTicket { get; set; }
		public string? lan { get; set; }
        [Parameter] public int? PaymentStatus { get; set; }
		[Parameter] public int? InvoiceId { get; set; }
		[Parameter] public string? RefNumber { get; set; }
		/// <summary>
		/// 0 before any attempt, 1 after a code is accepted, 2 after a rejected code or a failed
		/// call; RenderInvoice shows a matching alert for 1 and 2.
		/// </summary>
		public int DiscountCodeStatus { get; set; } = 0;
		/// <summary>
		/// Model of the discount form; its OffCode is bound to the text input and sent together
		/// with the current invoice id.
		/// </summary>
		SetDiscountCodeRequest setDiscountCodeRequest = new SetDiscountCodeRequest();
		/// <summary>
		/// Runs only from the form inside RenderInvoice, so invoice is set when it is called. A
		/// rejected code (IsSuccess false) and a failed call both end in status 2. Success replaces
		/// invoice with the returned one, so the displayed totals and the later bank request use
		/// the discounted amounts. requesting is cleared on every path so the pay button stops
		/// pulsing.
		/// </summary>
		async Task SetDiscountCode()
		{
			requesting = true;
			var response = await _paymentManager.SetDiscountCodeAsync(invoice.Id, setDiscountCodeRequest.OffCode);
			if (response.Succeeded)
			{
				if (response.Data.IsSuccess)
				{
					requesting = false;
					this.DiscountCodeStatus = 1;
					this.invoice = response.Data.Invoice;
				}
				else
				{
					requesting = false;
					this.DiscountCodeStatus = 2;
				}
			}
			else
            {
				requesting = false;
				this.DiscountCodeStatus = 2;
			}
		}
		protected override async Task OnInitializedAsync()
		{
			_navigationManager.NavigateTo($"/visitor/panel", false);

			// The visitor's purchased tickets, first page of up to 100, are listed above the
			// purchase grid.
			var userTicketsRes = await _ticketManager.GetUserTicketsAsync(1, 100);
			if (userTicketsRes.Succeeded)
			{
				userTickets = userTicketsRes.Data;
			}


			// After a successful bank return the invoice is reloaded by id, because the forced
			// full-page navigation to the bank discarded the component's earlier state.
			if (PaymentStatus == 1)
			{
				var res = await _paymentManager.GetInvoiceByIdAsync(InvoiceId.Value);
				if (res.Succeeded)
				{
					invoice = res.Data;
				}
			}
			// Starts an empty list so each group's prices can be appended in the loop below.
			prices.Items = new List<TicketGroupPriceResponse>();

			// Every "fa" comparison in the render methods reads this value to choose between the
			// Name_Fa texts and the English ones.
			lan = CMSLoc["Lan"];

			var ticketGroupsRes = await _ticketGroupManager.GetAllAsync(1,
										100);
			if (ticketGroupsRes.Succeeded && ticketGroupsRes.Data != null)
			{
				ticketGroups = ticketGroupsRes.Data;
				if (ticketGroups.Items != null)
				{
					foreach (var item in ticketGroups.Items)
					{
						// One request per group, awaited in sequence. Example: three groups with
						// two prices each leave six entries in prices.Items; only the first page
						// of 100 is read per group.
						var pricesRes = await _ticketGroupManager.GetAllPricesAsync(item.Id, 1, 100);
						if (pricesRes.Succeeded && pricesRes.Data.Items != null)
						{
							prices.Items.AddRange(pricesRes.Data.Items);
							loaded = true;
						}
					}
				}
			}
			// These tickets form the rows of the grid; each group column marks which of them it
			// contains.
			var ticketsRes = await _ticketManager.GetAllForUserAsync(1, 100);
			if (ticketsRes.Succeeded)
			{
				tickets = ticketsRes.Data;
			}



		}

        /// <summary>
        /// Asks the server for a bank URL, passing a return address built from BaseUri, this page's
        /// payment path and the invoice id. Two more segments follow as the literal text
        /// {{isSuccess}} and {{bankResponseId}}; the page's third route has the same shape. On
        /// success the browser goes to the bank with a full page load; on failure the response
        /// Title becomes the error alert.
        /// </summary>
        private async Task RedirectToBank()
        {

			requesting = true;
			var bankUrlRes = await _paymentManager.GetBankUrlAsync(_navigationManager.BaseUri + "visitor/tickets/payment/" + invoice.Id.ToString() + "/{{isSuccess}}/{{bankResponseId}}", invoice.Id);
			if (bankUrlRes.Succeeded)
			{
				_navigationManager.NavigateTo(bankUrlRes.Data.BankUrl, true);
				requesting = false;
				requestStatus = 1;
			}
			else
			{
				requesting = false;
				requestStatus = 2;

				requestFailedError = bankUrlRes.Title;
			}
		}
		/// <summary>
		/// True while a server call is in flight; PaymentRequest ignores clicks while it is set,
		/// and the buttons add btn-pulse.
		/// </summary>
		bool requesting = false;
		/// <summary>
		/// 1 after a bank URL is received, 2 after a failed bank or purchase request.
		/// </summary>
		int requestStatus = 0;
		/// <summary>
		/// Title of the last failed response, shown as a red alert above the main view.
		/// </summary>
		string requestFailedError = null;
		/// <summary>
		/// Builds a purchase request for one group and stores the returned invoice. Clearing
		/// PaymentStatus first hides the payment-failed alert left over from a previous bank
		/// return.
		/// </summary>
		private async Task PaymentRequest(int ticketGroupId)
		{
			PaymentStatus = null;
			if (!requesting)
			{
				requesting = true;
				BuyTicketsRequest _request = new BuyTicketsRequest();
				_request.TicketGroupId = ticketGroupId;
				// The group is taken from the current list before it is refetched below, so the
				// Checked flags read in the loop are the ones the grid's checkboxes wrote.
				var _ticketGroup = ticketGroups.Items.FirstOrDefault(r => r.Id == ticketGroupId);
                selectedTicket = _ticketGroup;
				// The group list and ticket list are refreshed before buying; the purchase itself
				// uses only the group captured above.
				var ticketGroupsRes = await _ticketGroupManager.GetAllAsync(1,100);
				if (ticketGroupsRes.Succeeded && ticketGroupsRes.Data != null)
				{
					ticketGroups = ticketGroupsRes.Data;
				}

				var ticketsRes = await _ticketManager.GetAllAsync(1, 100);
				if (ticketsRes.Succeeded)
				{
					tickets = ticketsRes.Data;
				}
				// Purchasable tickets are included only when checked; all others are always
				// included. Example: a group with fixed tickets 1 and 2 and purchasable tickets 3
				// and 4, where only 4 is checked, sends TicketIds 1, 2 and 4.
				foreach (var _ticket in _ticketGroup.Tickets)
				{
					if (_ticket.Purchasable)
					{
						
                        if (_ticket.Checked)
                        {
                            _request.TicketIds.Add(_ticket.Id);
                        }
					}

					else
					{
						_request.TicketIds.Add(_ticket.Id);
					}
				}

				// On failure the Title is shown as an error and invoice stays null, so the grid
				// remains on screen.
				var res = await _ticketManager.BuyTicketsAsync(_request);

				// A stored invoice makes BuildRenderTree show the invoice view, provided
				// JustMessage is false.
				if (res.Succeeded)
				{
					invoice = res.Data;
					requesting = false;


				}
				else
				{
					requesting = false;
					requestStatus = 2;

					requestFailedError = res.Title;
				}


			}


		}


		#endregion

		/// <summary>
		/// Each sequence number here is fixed per source position so the diffing can match frames
		/// between renders, and each helper uses its own range of numbers. The spinner path returns
		/// before the container div opens, which keeps the open and close calls balanced. After the
		/// logout link and any alerts, one main view is chosen in this order: the success message
		/// when JustMessage is set, the paid view when PaymentStatus is 1, the ticket grid while no
		/// invoice exists, and otherwise the invoice.
		/// </summary>
		protected override void BuildRenderTree(RenderTreeBuilder builder)
		{
			builder.AddMarkupContent(0, "<link rel=\"stylesheet\" href=\"/css/tickets.css?ver=2\">");
			if (!loaded)
			{
				builder.AddMarkupContent(1, "<br>\r\n\t<br>\r\n\t");
				builder.AddMarkupContent(2, "<h4 class=\"text-center\"><i class=\"fa fa-spinner fa-spin \"></i></h4>");
				return;
			}

			builder.AddMarkupContent(3, "<br>\r\n\t");
			builder.OpenElement(4, "div");
			builder.AddAttribute(5, "class", "container");

			builder.OpenElement(6, "div");
			builder.AddAttribute(7, "class", "text-left");
			builder.OpenComponent<NavLink>(8);
			builder.AddAttribute(9, "class", "nav-link");
			builder.AddAttribute(10, "href", "logout");
			builder.AddAttribute(11, "style", "color: #3f4254;font-weight: 700;font-size: 16px;display: inline-block;");
			builder.AddAttribute(12, "ChildContent", (RenderFragment)(content =>
			{
				content.AddMarkupContent(13, "<span class=\"oi oi-account-logout\" aria-hidden=\"true\"></span> ");
				content.AddContent(14, MenuLoc["LogOut"].Value);
			}));
			builder.CloseComponent();
			builder.CloseElement();

			// PaymentStatus 0 arrives through a failed bank return.
			if (PaymentStatus == 0)
			{
				builder.OpenElement(15, "div");
				builder.AddAttribute(16, "class", "alert alert-danger");
				builder.AddContent(17, ErrorLoc["PaymentFailed"].Value);
				builder.CloseElement();
				builder.AddMarkupContent(18, "\r\n\t\t\t<br>");
				builder.AddMarkupContent(19, "<br>");
			}

			if (requestFailedError != null)
			{
				builder.OpenElement(20, "div");
				builder.AddAttribute(21, "class", "alert alert-danger");
				builder.AddContent(22, requestFailedError);
				builder.CloseElement();
				builder.AddMarkupContent(23, "\r\n\t\t\t<br>\r\n\t\t\t<br>");
			}

			if (JustMessage)
			{
				builder.OpenElement(24, "div");
				builder.AddAttribute(25, "class", "alert alert-success");
				builder.AddMarkupContent(26, lan == "fa"
					? "ثبت نام شما با موفقیت انجام شد. با تشکر از همراهی شما\r\n"
					: "Your registration was successful. \r\n");
				builder.CloseElement();
				builder.AddMarkupContent(28, "\r\n\t\t\t<br>\r\n\t\t\t<br>");
			}
			else if (PaymentStatus == 1)
			{
				RenderPaymentSucceeded(builder);
			}
			else if (invoice == null)
			{
				RenderTicketGroups(builder);
			}
			else
			{
				RenderInvoice(builder);
			}

			builder.CloseElement();
		}

		/// <summary>
		/// Shown after a successful bank return. The "fa" branch builds its elements one by one
		/// because it needs invoice.Id for the invoice link, which opens in a new tab. The other
		/// branch is a single static markup block with only the dashboard button.
		/// </summary>
		private void RenderPaymentSucceeded(RenderTreeBuilder builder)
		{
			if (lan == "fa")
			{
				builder.OpenElement(29, "div");
				builder.AddAttribute(30, "class", "card p-2");
				builder.AddMarkupContent(31, "<br>\r\n");
				builder.OpenElement(32, "div");
				builder.AddAttribute(33, "class", "alert alert-info");
				builder.AddMarkupContent(34, "\r\nتراکنش با موفقیت انجام شد . برای مشاهده و یا چاپ فاکتور ");
				builder.OpenElement(35, "a");
				builder.AddAttribute(36, "target", "_blank");
				builder.AddAttribute(37, "class", "btn btn-danger");
				builder.AddAttribute(38, "href", "/invoice/" + invoice.Id.ToString());
				builder.AddMarkupContent(39, "\r\nاینجا\r\n");
				builder.CloseElement();
				builder.AddMarkupContent(40, " کلیک کنید\r\n");
				builder.CloseElement();
				builder.AddMarkupContent(41, "\r\n<br><br>\r\n");
				builder.AddMarkupContent(42, "<div class=\"text-center\"><a class=\"btn btn-warning\" href=\"/visitor/panel\" style=\"font-size: 12pt;\">\r\nورود به پنل بازدید کننده\r\n</a>\r\n<br></div>\r\n<br>");
				builder.CloseElement();
			}
			else
			{
				builder.AddMarkupContent(43, "<div class=\"card p-2\"><br>\r\n<div class=\"alert alert-info\">\r\nTicket registration was successful\r\n</div>\r\n<br><br>\r\n<div class=\"text-center\"><a class=\"btn btn-warning\" href=\"/visitor/panel\" style=\"font-size: 12pt;\">\r\nEnter to Visitor Dashboard\r\n</a>\r\n<br></div>\r\n<br></div>");
			}
		}

		/// <summary>
		/// Draws the purchase grid: a column of visible ticket names, then one column per group
		/// holding its name, its price, one cell per visible ticket and a buy button. Tickets the
		/// visitor already bought are listed first, followed by a link to the visitor panel.
		/// </summary>
		private void RenderTicketGroups(RenderTreeBuilder builder)
		{
			if (userTickets.Items.Any())
			{
				builder.OpenElement(44, "h5");
				builder.AddAttribute(45, "class", "text-center");
				builder.AddMarkupContent(46, lan == "fa" ? "\tبلیت های خریداری شده\r\n" : "Tickets purchased\r\n");
				builder.CloseElement();
				builder.AddMarkupContent(48, "\r\n<br>\r\n");

				builder.OpenElement(49, "div");
				builder.AddAttribute(50, "id", "ticket-forms");
				foreach (var userTicket in userTickets.Items.Where(r => !r.IsHidden).ToList())
				{
					builder.OpenElement(51, "div");
					builder.AddAttribute(52, "class", "ticket-label");
					builder.AddMarkupContent(53, "<i class=\"fa fa-ticket\"></i>");
					builder.AddContent(54, lan == "fa" ? userTicket.Name_Fa : userTicket.Name_En);
					builder.CloseElement();
				}
				builder.CloseElement();
				builder.AddMarkupContent(56, "\r\n<br>");

				var panelText = lan == "fa" ? "ورود به پنل بازدید کننده" : "Enter to Visitor Dashboard";
				builder.AddMarkupContent(57, "<div class=\"text-center\"><a class=\"btn btn-warning\" href=\"/visitor/panel\" style=\"font-size: 12pt;\">\r\n" + panelText + "\r\n</a>\r\n<br></div>");
				builder.AddMarkupContent(59, "<br>");
			}

			builder.OpenElement(60, "div");
			builder.AddAttribute(61, "class", "table-responsive");
			builder.OpenElement(62, "div");
			builder.AddAttribute(63, "id", "tickets");

			builder.OpenElement(64, "div");
			builder.AddAttribute(65, "class", "ticket-items");
			builder.AddMarkupContent(66, "<div class=\"header text-center\"><img src=\"/images/logo.png?ver=2\" class=\"img-responsive\" style=\"max-width: 250px; display: inline-block;\"></div>");
			if (tickets.Items != null)
			{
				foreach (var item in tickets.Items.Where(r => !r.IsHidden).ToList())
				{
					builder.OpenElement(67, "div");
					builder.AddAttribute(68, "class", "ticket-item");
					builder.AddContent(69, lan == "fa" ? item.Name_Fa : item.Name_En);
					builder.CloseElement();
				}
			}
			builder.CloseElement();

			if (ticketGroups.Items != null)
			{
				foreach (var ticketGroup in ticketGroups.Items)
				{
					builder.OpenElement(71, "div");
					// The group with Id 3 gets the extra active class; the other groups get only a
					// trailing space after ticket-group.
					builder.AddAttribute(72, "class", "ticket-group " + (ticketGroup.Id == 3 ? "active" : null));

					builder.OpenElement(73, "div");
					builder.AddAttribute(74, "class", "ticket-content");
					builder.AddContent(75, lan == "fa" ? ticketGroup.Name_Fa : ticketGroup.Name_En);
					if (prices.Items != null)
					{
						builder.OpenElement(77, "div");
						builder.AddAttribute(78, "class", "ticket-price");
						// Only the first price entry that matches the group is shown, even when
						// the group has several.
						var price = prices.Items.FirstOrDefault(r => r.TicketGroupId == ticketGroup.Id);
						if (price == null)
						{
							// A group without a price entry leaves its price cell empty.
						}
						else if (lan == "fa")
						{
							// Zero shows the free label. Other values go through N0, which adds
							// group separators and drops decimals; for example, 2500000 becomes
							// 2,500,000 under a culture that uses commas.
							if (price.Price_Fa == 0)
							{
								builder.AddMarkupContent(79, "رایگان\r\n");
							}
							else
							{
								builder.AddContent(80, string.Format("{0:N0}", price.Price_Fa));
								builder.AddMarkupContent(81, " ریال\r\n");
							}
						}
						else if (price.Price_Fa == 0)
						{
							builder.AddMarkupContent(82, "Free\r\n");
						}
						else
						{
							builder.AddContent(83, string.Format("{0:N0}", price.Price_En));
							builder.AddMarkupContent(84, " €\r\n");
						}
						builder.CloseElement();
					}
					builder.CloseElement();
					builder.AddMarkupContent(85, "\r\n");

					builder.OpenElement(86, "div");
					builder.AddAttribute(87, "class", "tickets");
					// Cells follow the same visible-ticket order as the name column, so rows line
					// up. A cell is a checkbox for a purchasable ticket in this group, a check
					// mark for an included fixed ticket, and a cross when the group lacks the
					// ticket or hides it.
					foreach (var ticket in tickets.Items.Where(r => !r.IsHidden).ToList())
					{
						builder.OpenElement(88, "div");
						builder.AddAttribute(89, "class", "ticket");
						var groupTicket = ticketGroup.Tickets.FirstOrDefault(r => r.Id == ticket.Id);
						if (groupTicket != null && !groupTicket.IsHidden)
						{
							if (groupTicket.Purchasable)
							{
								builder.OpenElement(90, "div");
								builder.OpenElement(91, "input");
								builder.AddAttribute(92, "class", "input-checkbox100");
								builder.AddAttribute(93, "id", "ckb" + groupTicket.Id.ToString());
								builder.AddAttribute(94, "type", "checkbox");
								// Two-way binding: the binder writes the new bool into
								// groupTicket.Checked, and SetUpdatesAttributeName tells the
								// renderer that this event updates the checked attribute.
								// PaymentRequest later reads these flags.
								builder.AddAttribute(95, "checked", BindConverter.FormatValue(groupTicket.Checked));
								builder.AddAttribute(96, "onchange", EventCallback.Factory.CreateBinder(this, value => groupTicket.Checked = value, groupTicket.Checked));
								builder.SetUpdatesAttributeName("checked");
								builder.CloseElement();
								builder.AddMarkupContent(97, "\r\n");
								builder.OpenElement(98, "label");
								builder.AddAttribute(99, "class", "label-checkbox100");
								// The label's for matches the input id, so clicking the styled
								// label toggles the hidden-style checkbox.
								builder.AddAttribute(100, "for", "ckb" + groupTicket.Id.ToString());
								builder.CloseElement();
								builder.CloseElement();
							}
							else
							{
								builder.AddMarkupContent(101, "<svg xmlns=\"http://www.w3.org/2000/svg\" class=\"check-svg\" viewBox=\"0 0 384.47 283.64\"><g id=\"Layer_2\" data-name=\"Layer 2\"><g id=\"Layer_1-2\" data-name=\"Layer 1\"><path d=\"M168.28,268.61a41.73,41.73,0,0,1-8.42,8.91,42.56,42.56,0,0,1-10.61,6.12h-7.49c-11.07-4.33-18.18-13.68-26.46-21.42C79.12,228.36,43.25,194.16,7,160.34,0,153.79-1,146,.73,137.77c1.57-7.48,7.280-12.1,14.73-13.94s13.78.14,19.37,5.2Q52.89,145.36,71,161.62q29.21,26.32,58.4,52.65c11.71,10.54,23,9.910,33.5-1.81Q254.24,111,345.51,9.49a36.35,36.35,0,0,1,3.32-3.21A32.91,32.91,0,0,1,360.44.14a19.79,19.79,0,0,1,4.74,0c8.82,1.09,14.1,8,15.24,9.59A23.93,23.93,0,0,1,383.6,16a13.72,13.72,0,0,1,.84,3.74,13.14,13.14,0,0,1-.15,3.06l-.75,2.85C254.23,170.35,173.51,261.27,168.28,268.61Z\"></path></g></g></svg>");
							}
						}
						else
						{
							builder.AddMarkupContent(102, "<svg xmlns=\"http://www.w3.org/2000/svg\" class=\"close-svg\" viewBox=\"0 0 329.14 328.28\"><g id=\"Layer_2\" data-name=\"Layer 2\"><g id=\"Layer_1-2\" data-name=\"Layer 1\"><path d=\"M312.43,328.28h-9.64c-6.17-2.09-10.62-6.47-15.09-10.94q-60.12-60.15-120.36-120.18c-.88-.88-1.8-1.72-3.05-2.9-1,1.2-1.82,2.23-2.72,3.13Q101.17,257.71,40.77,318c-4.26,4.26-8.58,8.27-14.41,10.25H16.71C12.35,326.72,8,325,5.26,321,3.13,317.94,1.73,314.34,0,311V303.9c1.45-6.43,5.55-11.07,10.09-15.59q60.85-60.56,121.59-121.23c1.36-1.53,1.36-1.53,2.76-2.94a39.8,39.8,0,0,1-2.93-2.77q-60.66-60.51-121.35-121C5.62,35.83,1.54,31.18,0,24.79v-7c.25-.69.53-1.37.74-2.07A21.24,21.24,0,0,1,11.91,2.28c8.73-4.29,18-2.48,25.51,5q62.15,62,124.26,124.06a21.25,21.25,0,0,1,2.2,3.14h1.41a20.72,20.72,0,0,1,2.18-3.15Q229,69.85,290.6,8.42c1-1,1.95-2,3-2.91a21.3,21.3,0,0,1,34.48,9.27c.33,1,.71,2,1.07,3v7.05c-1.57,6.5-5.76,11.2-10.37,15.79Q258,101,197.41,161.58a26.32,26.32,0,0,1-2.75,2.36c1.91,2,2,2.180,2.83,3.11q60.76,60.63,121.56,121.25c4.56,4.52,8.59,9.19,10.09,15.6V311C326.7,319.74,321.27,325.65,312.43,328.28Z\"></path><path class=\"cls-1\" d=\"M312.43,328.28c8.84-2.63,14.27-8.54,16.71-17.32v17.32Z\"></path></g></g></svg>");
						}
						builder.CloseElement();
					}

					builder.OpenElement(103, "div");
					builder.AddAttribute(104, "class", "ticket btn-ticket");
					builder.OpenElement(105, "button");
					builder.AddAttribute(106, "class", "btn btn-success " + (requesting ? "btn-pulse" : null));
					// In C# the foreach variable is fresh on each iteration, so every button's
					// lambda keeps its own group id.
					builder.AddAttribute(107, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => PaymentRequest(ticketGroup.Id)));
					builder.AddContent(108, NameLoc["Buy Ticket"].Value);
					builder.CloseElement();
					builder.CloseElement();

					builder.CloseElement();
					builder.CloseElement();
				}
			}

			builder.CloseElement();
			builder.CloseElement();
		}

		/// <summary>
		/// Shows the invoice for selectedTicket, the discount form and the pay button. The "fa"
		/// view adds a tax row and shows TotalPriceAfterDiscountAndTax as the payable amount. The
		/// English view shows TotalPriceAfterDiscount with no tax row. Both read the invoice
		/// returned by the last purchase or discount call.
		/// </summary>
		private void RenderInvoice(RenderTreeBuilder builder)
		{
			var isFa = lan == "fa";
			var currency = isFa ? " ریال" : " €";

			builder.OpenElement(109, "div");
			builder.AddAttribute(110, "class", "card");
			builder.AddAttribute(111, "style", "display: inherit;");
			builder.AddMarkupContent(112, "<br>\r\n");

			builder.OpenElement(113, "h4");
			builder.AddAttribute(114, "class", "text-center");
			if (isFa)
			{
				builder.AddMarkupContent(115, "خرید ");
				builder.AddContent(116, selectedTicket.Name_Fa);
			}
			else
			{
				builder.AddContent(117, "Buy ");
				builder.AddContent(118, selectedTicket.Name_En);
			}
			builder.CloseElement();
			builder.AddMarkupContent(119, "\r\n<hr>\r\n\r\n<br>\r\n");

			RenderAmount(builder, isFa ? "مبلغ بلیط " : "Payment amount ", "text-danger", invoice.TotalPriceNoDiscount, currency);
			RenderAmount(builder, isFa ? " مبلغ تخفیف " : "Discount amount ", "text-warning", invoice.TotalDiscount, currency);
			if (isFa)
			{
				RenderAmount(builder, " مالیات بر ارزش افزوده ", "text-warning", invoice.TotalTax, currency);
			}
			if (isFa)
			{
				RenderAmount(builder, " مجموع مبلغ پرداختی ", "text-success", invoice.TotalPriceAfterDiscountAndTax, currency);
			}
			else
			{
				RenderAmount(builder, "Payable amount ", "text-success", invoice.TotalPriceAfterDiscount, currency);
			}

			builder.AddMarkupContent(168, "<br>");
			builder.AddMarkupContent(169, "<br>\r\n");

			builder.OpenElement(170, "div");
			builder.AddAttribute(171, "class", "text-center");
			builder.OpenElement(172, "div");
			builder.AddAttribute(173, "style", "display:inline-block; width:200px");
			if (DiscountCodeStatus == 1)
			{
				builder.AddMarkupContent(174, "<div class=\"alert alert-success\">\r\n" + (isFa ? "کد تخفیف اعمال شد" : "Discount code applied") + "\r\n</div>");
			}
			if (DiscountCodeStatus == 2)
			{
				builder.AddMarkupContent(175, "<div class=\"alert alert-danger\">\r\n" + (isFa ? "کد تخفیف اشتباه است" : "The discount code is wrong") + "\r\n</div>");
			}
			RenderDiscountForm(builder, isFa ? "کد تخفیف" : "Discount code", isFa ? " اعمال " : " Submit ");
			builder.CloseElement();
			builder.CloseElement();
			builder.AddMarkupContent(190, "\r\n<br>\r\n");

			builder.OpenElement(191, "div");
			builder.AddAttribute(192, "class", "form-group text-center");
			builder.OpenElement(193, "button");
			builder.AddAttribute(194, "class", "btn btn-hero-success " + (requesting ? "btn-pulse" : null));
			builder.AddAttribute(195, "type", "submit");
			// RedirectToBank pays the current invoice, including any discount applied through the
			// form above.
			builder.AddAttribute(196, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, RedirectToBank));
			builder.AddMarkupContent(197, "\r\n" + (isFa ? "پرداخت از طریق درگاه بانکی" : "Request Ticket") + "\r\n");
			builder.CloseElement();
			builder.CloseElement();

			if (isFa)
			{
				builder.AddMarkupContent(198, "\r\n<br>\r\n");
				builder.AddMarkupContent(199, "<p style=\"text-align: center;padding: 40px;padding-top: 10px;padding-bottom: 10px;\">\r\nجهت دریافت <span class=\"text-danger\">20 درصد تخفیف</span> لطفا اپلیکیشن نمایشگاه نمونه را نصب نمایید.\r\n<br></p>\r\n");
				builder.AddMarkupContent(200, "<div style=\" display:flex;flex-wrap: wrap;justify-content: center;\"><a target=\"_blank\" href=\"https://play.google.com/store/apps/details?id=com.example.android\" style=\"margin: 10px;\"><img src=\"https://exhibition.example/Content/images/2019/app/2.png\" style=\"max-width: 180px; width:100%\"></a>\r\n<a target=\"_blank\" href=\"https://app.exhibition.example/2022/fa/\" style=\"margin: 10px;\"><img src=\"https://exhibition.example/Content/images/2019/app/1.png\" style=\"max-width: 180px; width:100%\"></a></div>");
			}

			builder.AddMarkupContent(232, "<br><br>");
			builder.CloseElement();
		}

		/// <summary>
		/// Renders one labelled amount row. amount is boxed, and string.Format with N0 formats any
		/// numeric type with thousands separators and no decimals. Every call reuses sequence
		/// numbers 120 to 129, but for a given language the rows come in a fixed order, so
		/// successive renders produce matching frames.
		/// </summary>
		private void RenderAmount(RenderTreeBuilder builder, string label, string cssClass, object amount, string currency)
		{
			builder.OpenElement(120, "h6");
			builder.AddAttribute(121, "class", "text-center");
			builder.OpenElement(122, "span");
			builder.AddContent(123, label);
			builder.CloseElement();
			builder.AddMarkupContent(124, "\r\n: ");
			builder.OpenElement(125, "span");
			builder.AddAttribute(126, "class", cssClass);
			builder.OpenElement(127, "span");
			builder.AddContent(128, string.Format("{0:N0}", amount));
			builder.AddContent(129, currency);
			builder.CloseElement();
			builder.CloseElement();
			builder.CloseElement();
		}

		private void RenderDiscountForm(RenderTreeBuilder builder, string placeholder, string submitText)
		{
			builder.OpenComponent<EditForm>(176);
			builder.AddAttribute(177, "Model", setDiscountCodeRequest);
			builder.AddAttribute(178, "OnValidSubmit", EventCallback.Factory.Create<EditContext>(this, SetDiscountCode));
			builder.AddAttribute(179, "ChildContent", (RenderFragment<EditContext>)(context => form =>
			{
				form.OpenElement(180, "div");
				form.AddAttribute(181, "class", "input-group");
				form.OpenComponent<InputText>(182);
				form.AddAttribute(183, "class", "form-control");
				form.AddAttribute(184, "placeholder", placeholder);
				form.AddAttribute(185, "type", "text");
				form.AddAttribute(186, "Value", setDiscountCodeRequest.OffCode);
				form.AddAttribute(187, "ValueChanged", EventCallback.Factory.Create<string>(this, value => setDiscountCodeRequest.OffCode = value));
				form.AddAttribute(188, "ValueExpression", (Expression<Func<string>>)(() => setDiscountCodeRequest.OffCode));
				form.CloseComponent();
				form.AddMarkupContent(189, "\r\n<span class=\"input-group-append\"><button class=\"btn btn-primary input-group-text\">" + submitText + "</button></span>");
				form.CloseElement();
			}));
			builder.CloseComponent();
		}
	}
}

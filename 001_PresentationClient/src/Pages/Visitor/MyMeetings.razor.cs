/*
 * Shows the signed-in visitor's meetings as a paged grid of cards. The page does no loading on
 * start: pages arrive only when the pagination component calls GetData, which asks the meeting
 * manager for that page and stores it in data. RenderMeetings is handed to that component as
 * ChildContent. It draws each meeting's name, start date, time range and online or offline label
 * from the component's own Data.
 */
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.Extensions.Localization;
using Presentation.Client.Components.CrudComponents;
using Presentation.Client.Infrastructure.Managers.Booth;
using Presentation.Client.Infrastructure.Managers.BootcampRegistration;
using Presentation.Client.Infrastructure.Managers.Form;
using Presentation.Client.Infrastructure.Managers.Identity.Account;
using Presentation.Client.Infrastructure.Managers.Identity.Authentication;
using Presentation.Client.Infrastructure.Managers.Identity.Roles;
using Presentation.Client.Infrastructure.Managers.Identity.Users;
using Presentation.Client.Infrastructure.Managers.Interceptors;
using Presentation.Client.Infrastructure.Managers.Payment;
using Presentation.Client.Infrastructure.Managers.Preferences;
using Microsoft.JSInterop;
using Shared.Requests.Exhibition.Form;
using Shared.Requests.Exhibition.UserBoothFavorite;
using Shared.Responses.Exhibition.Booth;
using Shared.Responses.Exhibition.Common;
using Shared.Responses.Exhibition.Form;
using Shared.Resources;
using Shared.Resources.Exhibition;
using Shared.Wrapper;
using System;
using System.Net.Http;
using System.Threading.Tasks;
using BoothRequest = Shared.Requests.Exhibition.Booth.BoothRequest;
using Presentation.Client.Infrastructure.Managers.Meeting;
using Shared.Responses.Exhibition.Meeting;

namespace Presentation.Client.Pages.Visitor
{
	/// <summary>
	/// Only the plain route is declared, so no URL segment sets Id on this page.
	/// </summary>
	[Authorize()]
	[Layout(typeof(Shared.EmptyLayout))]
	[Route("/mymeetings")]
	public class MyMeetings : ComponentBase
	{
		/// <summary>
		/// Emitted as raw markup at sequence 0, so these rules also style the cards drawn inside
		/// the pagination component.
		/// </summary>
		private const string PageStyle = "<style>\r\n\t.event-item {\r\n\t\tpadding: 11px;\r\n\t\tborder: 5px solid #f3f6f9;\r\n\t\tpadding-bottom: 0px;\r\n\t\tbox-shadow: 5px 0px 0px #2ae67f;\r\n\t\tbackground-color: #f3f6f9;\r\n\t\tposition: relative;\r\n\t\tmargin-bottom: 15px;\r\n\t\tborder-radius: 2px;\r\n\t}\r\n\r\n\t.event-title {\r\n\t\tcolor: #000 !important;\r\n\t\tfont-weight: 500 !important;\r\n\t}\r\n\r\n\t.event-item p {\r\n\t\tfont-size: 11pt;\r\n\t\tfont-weight: 300;\r\n\t\tcolor: #969697;\r\n\t}\r\n\r\n\t.event-item i {\r\n\t}\r\n\r\n\t.trash-btn {\r\n\t\tposition: absolute;\r\n\t\tleft: 15px;\r\n\t\tcolor: #8a8a8a;\r\n\t\tcursor: pointer;\r\n\t}\r\n</style>\r\n<br>\r\n<br>\r\n";

		private const string HeaderMarkup = "<div class=\"header text-center\"><img src=\"/images/logo.png?ver=2\" class=\"img-responsive\" style=\"max-width: 250px; display: inline-block;\"></div>\r\n\r\n<br>\r\n";

		[Inject] private IMeetingManager _meetingManager { get; set; }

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

		[Inject] private Infrastructure.Authentication.BlazorHeroStateProvider _stateProvider { get; set; }

		[Inject] private Blazored.LocalStorage.ILocalStorageService _localStorage { get; set; }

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
		/// Passed to the pagination component as its Item parameter; this page never reads or
		/// changes it.
		/// </summary>
		private MyMeetingResponse item = new MyMeetingResponse();
		/// <summary>
		/// Set by the reference capture in BuildRenderTree and read by RenderMeetings, which takes
		/// the meetings from this component's Data.
		/// </summary>
		private PaginationComponent<MyMeetingResponse> paginationComponent;
		private PaginatedList<MyMeetingResponse> data = new PaginatedList<MyMeetingResponse>();

		[Parameter]
		public int? Id { get; set; }
		/// <summary>
		/// Search and sort arguments are ignored; only the page number and size go to
		/// GetAllMyMeetingsAsync. A failed call leaves the previous page in data and requests no
		/// re-render.
		/// </summary>
		private async Task GetData(string search, int curPage, int pageSize, string sortDir, string sortColumnName)
		{
			var result = await _meetingManager.GetAllMyMeetingsAsync(curPage, pageSize);
			if (result.Succeeded)
			{
				data = result.Data;
				// Requests a re-render so the new page is handed to the pagination component as
				// Data.
				StateHasChanged();
			}
		}

		/// <summary>
		/// Sequence numbers 0–20 and 51 are used here and 21–50 inside RenderMeetings. Blazor
		/// matches tree positions between renders by these fixed numbers, so they must not be
		/// computed or reused elsewhere.
		/// </summary>
		protected override void BuildRenderTree(RenderTreeBuilder builder)
		{
			builder.AddMarkupContent(0, PageStyle);
			builder.AddMarkupContent(1, HeaderMarkup);

			builder.OpenElement(2, "div");
			builder.AddAttribute(3, "class", "container");
			builder.OpenElement(4, "div");
			builder.AddAttribute(5, "class", "card card-xl-stretch mb-xl-8");

			builder.OpenElement(6, "div");
			builder.AddAttribute(7, "class", "card-header ");
			builder.AddAttribute(8, "style", "font-size: 15pt;");
			builder.AddContent(9, NameLoc["My meetings"].Value);
			builder.CloseElement();
			builder.AddMarkupContent(10, "\r\n\t\t");

			builder.OpenElement(11, "div");
			builder.AddAttribute(12, "class", "card-body");
			builder.OpenElement(13, "section");
			builder.AddAttribute(14, "class", "section-event");

			builder.OpenComponent<PaginationComponent<MyMeetingResponse>>(15);
			builder.AddAttribute(16, "Item", item);
			builder.AddAttribute(17, "Data", data);
			builder.AddAttribute(18, "ShowSearch", false);
			builder.AddAttribute(19, "GetData", new Func<string, int, int, string, string, Task>(GetData));
			// The meeting cards render inside the pagination component as its ChildContent, not
			// directly under this section.
			builder.AddAttribute(20, "ChildContent", (RenderFragment)RenderMeetings);
			// Sequence 51 follows the last number used inside RenderMeetings, keeping every number
			// in this component unique.
			builder.AddComponentReferenceCapture(51, component => paginationComponent = (PaginationComponent<MyMeetingResponse>)component);
			builder.CloseComponent();

			builder.CloseElement();
			builder.CloseElement();
			builder.CloseElement();
			builder.CloseElement();
		}

		/// <summary>
		/// Builds one card per meeting on the pagination component's current page.
		/// </summary>
		private void RenderMeetings(RenderTreeBuilder builder)
		{
			builder.OpenElement(21, "div");
			builder.AddAttribute(22, "class", "row");
			// paginationComponent is dereferenced without a check; when its Data is null, only the
			// empty row div is emitted.
			if (paginationComponent.Data != null)
			{
				foreach (var meeting in paginationComponent.Data.Items)
				{
					builder.OpenElement(23, "div");
					builder.AddAttribute(24, "class", "col-sm-6 col-lg-4 col-xl-3");
					builder.OpenElement(25, "div");
					builder.AddAttribute(26, "class", "event-item");

					builder.OpenElement(27, "p");
					builder.AddAttribute(28, "class", "event-title");
					builder.AddContent(29, meeting.Name);
					builder.CloseElement();
					builder.AddMarkupContent(30, "\r\n\t\t\t\t\t\t\t\t\t\t\t");

					builder.OpenElement(31, "p");
					builder.AddMarkupContent(32, "<i class=\"fa fa-calendar\"></i>  ");
					// Each date and time part is written as a bare number with no zero padding, so
					// a meeting from 9:05 to 10:00 shows "9:5 -  10:0". Only the start's year,
					// month and day appear; the end contributes just its hour and minute.
					builder.AddContent(33, meeting.StartDate.Year);
					builder.AddContent(34, "/");
					builder.AddContent(35, meeting.StartDate.Month);
					builder.AddContent(36, "/");
					builder.AddContent(37, meeting.StartDate.Day);
					builder.AddMarkupContent(38, " <i class=\"fa fa-clock\"></i>  ");
					builder.AddContent(39, meeting.StartDate.Hour);
					builder.AddContent(40, ":");
					builder.AddContent(41, meeting.StartDate.Minute);
					builder.AddContent(42, " -  ");
					builder.AddContent(43, meeting.EndDate.Hour);
					builder.AddContent(44, ":");
					builder.AddContent(45, meeting.EndDate.Minute);
					builder.CloseElement();
					builder.AddMarkupContent(46, "\r\n\t\t\t\t\t\t\t\t\t\t\t");

					builder.OpenElement(47, "p");
					builder.AddMarkupContent(48, "<i class=\"fa fa-globe\"></i>");
					// IsOnline picks between the localized "Online" and "Offline" labels from the
					// DisplayNameResource strings.
					if (meeting.IsOnline)
					{
						builder.AddContent(49, NameLoc["Online"].Value);
					}
					else
					{
						builder.AddContent(50, NameLoc["Offline"].Value);
					}
					builder.CloseElement();

					// Closes the event-item card and then the column div opened for this meeting.
					builder.CloseElement();
					builder.CloseElement();
				}
			}
			builder.CloseElement();
		}
	}
}

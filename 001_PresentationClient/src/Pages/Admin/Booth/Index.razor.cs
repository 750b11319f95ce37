/*
 * An admin booth list page that builds its markup by hand and delegates paging, searching and
 * sorting to a generic ListComponent. OnInitializedAsync loads countries, provinces, booth types
 * and activity fields so the filter selects and the type and rent-option cells can be filled. The
 * filter controls write straight into the shared request object, and GetData sends that object
 * together with ListComponent's page, size, search and sort values to the booth manager, keeping
 * the returned page in data. BuildRows then reads ListComponent's data and numbers its rows from
 * the page size and number in data, while a separate button downloads an export as CSV through
 * JavaScript.
 */
using Blazored.LocalStorage;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.Extensions.Localization;
using Microsoft.JSInterop;
using Presentation.Client.Components.CrudComponents;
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
using Shared.Requests.Exhibition.Booth;
using Shared.Resources;
using Shared.Resources.Exhibition;
using Shared.Responses.Exhibition.Booth;
using Shared.Responses.Exhibition.Common;
using Shared.Wrapper;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;

namespace Presentation.Client.Pages.Admin.Booth
{
	[Authorize]
	[Route("/booths")]
	public class Index : ComponentBase
	{
		protected override async Task OnInitializedAsync()
        {
			var _countries = await _boothManager.GetCountriesAsync();
			// A failed call returns null Data, which is replaced by an empty list, so the filter
			// loops over countries and provinces still render.
			countries = _countries.Data ?? new();

			var _provinces = await _boothManager.GetProvincesAsync();
			provinces = _provinces.Data ?? new();

			// Only the first page of 100 booth types is loaded, and both the type filter and the
			// type and rent-option cells in BuildRows look booth types up in this list.
			var _boothType = await _boothManager.GetBoothTypesAsync(1, 100);
			boothTypes = _boothType.Data ?? new();

			var _boothfield = await _boothManager.GetAllFieldsAsync(1, 100);
			// Loads the first 100 activity fields for the field filter; unlike the lookups above,
			// its Data is stored without an empty fallback.
			boothfields = _boothfield.Data;
		}
		/// <summary>
		/// Filled by the reference capture in BuildRenderTree; the sortable headers and BuildRows
		/// call into it for sorting state and the current page.
		/// </summary>
		private ListComponent<BoothResponse> listComponent;
		BoothResponse item = new BoothResponse();
		/// <summary>
		/// The last page GetData received; it is passed to ListComponent as Data, and its PageSize
		/// and PageNumber set where row numbering starts.
		/// </summary>
		PaginatedList<BoothResponse> data = new PaginatedList<BoothResponse>();
		/// <summary>
		/// Shared filter state: the binders in BuildFilters only write to it, and its values are
		/// sent to the server the next time GetData runs.
		/// </summary>
		GetAllBoothsRequest request = new GetAllBoothsRequest();
		List<CountryResponse> countries = new List<CountryResponse>();
		List<ProvinceResponse> provinces = new List<ProvinceResponse>();
		PaginatedList<BoothTypeResponse> boothTypes = new PaginatedList<BoothTypeResponse>();
		PaginatedList<BoothFieldResponse> boothfields = new PaginatedList<BoothFieldResponse>();

		/// <summary>
		/// Sequence numbers are fixed literals so Blazor's diff can match each frame across
		/// renders; the helper methods open regions so their own numbering can restart at 0.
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

			builder.OpenElement(7, "button");
			builder.AddAttribute(8, "class", "btn btn-warning");
			builder.AddAttribute(9, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, new Func<Task>(ExportExcel)));
			builder.AddContent(10, "خروجی اکسل");
			builder.CloseElement();

			builder.AddMarkupContent(11, "<br><br>");

			builder.OpenComponent<ListComponent<BoothResponse>>(12);
			builder.AddAttribute(13, "Item", this.item);
			builder.AddAttribute(14, "Data", data);
			// The delegate's parameter order (search, page, page size, sort direction, sort
			// column) must match the GetData signature.
			builder.AddAttribute(15, "GetData", new Func<string, int, int, string, string, Task>(GetData));
			// The filter, header and row builders are handed over as render fragments, so
			// ListComponent decides where and when they are rendered.
			builder.AddAttribute(16, "FilterContent", (RenderFragment)BuildFilters);
			builder.AddAttribute(17, "TableHeader", (RenderFragment)BuildTableHeader);
			builder.AddAttribute(18, "RowTemplate", (RenderFragment)BuildRows);
			builder.AddComponentReferenceCapture(19, value => listComponent = (ListComponent<BoothResponse>)value);
			builder.CloseComponent();

			builder.CloseElement();
			builder.CloseElement();

			// The dialog reports the user's choice through ConfirmationChanged, which runs
			// ConfirmDelete with true or false.
			builder.OpenComponent<Confirm>(20);
			builder.AddAttribute(21, "ConfirmationChanged", EventCallback.Factory.Create<bool>(this, new Func<bool, Task>(ConfirmDelete)));
			builder.AddAttribute(22, "ConfirmationTitle", CMSLoc["Confirm delete"].Value);
			builder.AddAttribute(23, "ConfirmationMessage", CMSLoc["Are you sure you want to delete?"].Value);
			builder.AddComponentReferenceCapture(24, value => deleteConfirmation = (Confirm)value);
			builder.CloseComponent();
		}

		private void BuildFilters(RenderTreeBuilder builder)
		{
			// The localized "Lan" value picks the name column: "fa" shows the Persian names, any
			// other value shows the English ones.
			var isFarsi = CMSLoc["Lan"].Value == "fa";

			// Each lookup select gets its own outer sequence (0 to 3), and AddLookupSelect wraps
			// it in a region so the inner sequences do not clash.
			AddLookupSelect(builder, 0, request.Country, value => request.Country = value, "کشور",
				countries, c => c.Id, c => isFarsi ? c.Name_Fa : c.Name_En);

			AddLookupSelect(builder, 1, request.Province, value => request.Province = value, "استان",
				provinces, p => p.Id, p => isFarsi ? p.Name_Fa : p.Name_En);

			// When the booth types or fields did not load, their select is not rendered at all and
			// the remaining filters keep their sequences.
			if (boothTypes.Items != null)
			{
				AddLookupSelect(builder, 2, request.BoothType, value => request.BoothType = value, "نوع غرفه",
					boothTypes.Items, t => t.Id, t => isFarsi ? t.Title_Fa : t.Title_En);
			}

			if (boothfields.Items != null)
			{
				AddLookupSelect(builder, 3, request.Field, value => request.Field = value, "حوزه فعالیت ",
					boothfields.Items, f => f.Id, f => isFarsi ? f.Title_Fa : f.Title_En);
			}

			builder.OpenElement(4, "div");
			builder.AddAttribute(5, "class", "col-md-2 mb-2");
			builder.OpenElement(6, "select");
			builder.AddAttribute(7, "class", "form-control");
			// bool.ToString gives "True" or "False", so it is lowercased to match the option
			// values; for example true becomes "true" and selects the second option.
			builder.AddAttribute(8, "value", request.ContainVirtual?.ToString().ToLowerInvariant());
			// The select sends the chosen value as the text "true" or "false"; the caption's empty value clears the filter.
			builder.AddAttribute(9, "onchange", EventCallback.Factory.CreateBinder(this, new Action<string>(value => request.ContainVirtual = bool.TryParse(value, out var virtualBooth) ? virtualBooth : null), request.ContainVirtual?.ToString()));
			// Tells the renderer that the binder above updates the value attribute, so the DOM
			// value and the field stay in sync.
			builder.SetUpdatesAttributeName("value");
			AddOption(builder, 10, "", "وضعیت غرفه مجازی ");
			AddOption(builder, 12, "true", "دارد");
			AddOption(builder, 13, "false", "ندارد");
			builder.CloseElement();
			builder.CloseElement();

			builder.OpenElement(14, "div");
			builder.AddAttribute(15, "class", "col-md-2 mb-2");
			builder.OpenElement(16, "select");
			builder.AddAttribute(17, "class", "form-control");
			// A null States formats to no value, which selects the caption option; the int? binder
			// turns the empty caption value back into null and "101" into 101.
			builder.AddAttribute(18, "value", BindConverter.FormatValue(request.States));
			builder.AddAttribute(19, "onchange", EventCallback.Factory.CreateBinder(this, new Action<int?>(value => request.States = value), request.States));
			builder.SetUpdatesAttributeName("value");
			AddOption(builder, 20, "", "وضعیت  ");
			AddOption(builder, 22, "0", "ثبت نام اولیه، منتظر تکمیل فرم کتاب");
			AddOption(builder, 23, "101", "فرم کتاب تکمیل شده، منتظر انتخاب جلسه");
			AddOption(builder, 24, "102", "جلسه انتخاب شده. منتظر تایید توسط کارشناس");
			AddOption(builder, 25, "103", "جلسه رد شده است");
			AddOption(builder, 26, "1", "مصاحبه انجام شد، منتظر پرداخت اولیه");
			AddOption(builder, 27, "2", "پیش پرداخت واریز شده . منتظر جا نمایی");
			AddOption(builder, 28, "3", "جا نمایی انجام شده . منتظر پرداخت نهایی");
			AddOption(builder, 29, "4", "پرداخت نهایی انجام شده.منتظر ثبت غرفه داران");
			AddOption(builder, 30, "5", "ویرایش غرفه مجازی");
			builder.CloseElement();
			builder.CloseElement();

			// Text filters take effect on the input's change event, which fires when the field is
			// committed rather than on each keystroke.
			AddTextFilter(builder, 31, "نام و نام خانوادگی", request.OwnerName, value => request.OwnerName = value);
			AddTextFilter(builder, 32, "موبایل", request.OwnerMobile, value => request.OwnerMobile = value);
		}

		/// <summary>
		/// Renders a select bound to a nullable int: getId may return any object, but its text must
		/// parse as an int for the binder to read it back. For example, a value of 5 formats to "5"
		/// and selects the option whose id is 5.
		/// </summary>
		private void AddLookupSelect<TItem>(RenderTreeBuilder builder, int sequence, int? value, Action<int?> setValue, string caption,
			IEnumerable<TItem> options, Func<TItem, object> getId, Func<TItem, string> getName)
		{
			builder.OpenRegion(sequence);
			builder.OpenElement(0, "div");
			builder.AddAttribute(1, "class", "col-md-2 mb-2");
			builder.OpenElement(2, "select");
			builder.AddAttribute(3, "class", "form-control");
			builder.AddAttribute(4, "value", BindConverter.FormatValue(value));
			builder.AddAttribute(5, "onchange", EventCallback.Factory.CreateBinder(this, setValue, value));
			builder.SetUpdatesAttributeName("value");
			// The caption option's value is empty, so choosing it clears the filter (null).
			AddOption(builder, 6, "", caption);
			// All options share sequences 8 to 10; frames repeated in a loop are matched by
			// position, since no keys are set.
			foreach (var option in options)
			{
				builder.OpenElement(8, "option");
				builder.AddAttribute(9, "value", getId(option));
				builder.AddContent(10, getName(option));
				builder.CloseElement();
			}
			builder.CloseElement();
			builder.CloseElement();
			builder.CloseRegion();
		}

		/// <summary>
		/// Each option sits in its own region so callers can pick any outer sequence without
		/// clashing with the inner 0 to 2.
		/// </summary>
		private static void AddOption(RenderTreeBuilder builder, int sequence, string value, string text)
		{
			builder.OpenRegion(sequence);
			builder.OpenElement(0, "option");
			builder.AddAttribute(1, "value", value);
			builder.AddContent(2, text);
			builder.CloseElement();
			builder.CloseRegion();
		}

		private void AddTextFilter(RenderTreeBuilder builder, int sequence, string placeholder, string value, Action<string> setValue)
		{
			builder.OpenRegion(sequence);
			builder.OpenElement(0, "div");
			builder.AddAttribute(1, "class", "col-md-2 mb-2");
			builder.OpenElement(2, "input");
			builder.AddAttribute(3, "placeholder", placeholder);
			builder.AddAttribute(4, "class", "form-control");
			builder.AddAttribute(5, "type", "text");
			builder.AddAttribute(6, "autocomplete", "off");
			builder.AddAttribute(7, "value", BindConverter.FormatValue(value));
			builder.AddAttribute(8, "onchange", EventCallback.Factory.CreateBinder(this, setValue, value));
			builder.SetUpdatesAttributeName("value");
			builder.CloseElement();
			builder.CloseElement();
			builder.CloseRegion();
		}

		/// <summary>
		/// The header has eleven columns in the same order as the cells BuildRows writes; sortable
		/// ones pass a column name to ListComponent.
		/// </summary>
		private void BuildTableHeader(RenderTreeBuilder builder)
		{
			builder.OpenElement(0, "tr");
			builder.AddMarkupContent(1, "<th>ردیف</th>");
			AddSortableHeader(builder, 2, "Id", NameLoc["Id"].Value);
			AddHeader(builder, 3, BoothLoc["TypeId"].Value);
			AddHeader(builder, 4, BoothLoc["RentOptionId"].Value);
			builder.AddMarkupContent(5, "<th>متراژ</th>");
			AddSortableHeader(builder, 6, "Phone", NameLoc["Username"].Value);
			AddHeader(builder, 7, NameLoc["Fullname_Fa"].Value);
			AddSortableHeader(builder, 8, "Name_Fa", NameLoc["Name_Fa"].Value);
			AddSortableHeader(builder, 9, "RegisterDate", NameLoc["RegisterDate"].Value);
			AddHeader(builder, 10, NameLoc["Email"].Value);
			AddHeader(builder, 11, CMSLoc["Action"].Value);
			builder.CloseElement();
		}

		private static void AddHeader(RenderTreeBuilder builder, int sequence, string caption)
		{
			builder.OpenRegion(sequence);
			builder.OpenElement(0, "th");
			builder.AddContent(1, caption);
			builder.CloseElement();
			builder.CloseRegion();
		}

		/// <summary>
		/// Clicking calls SortTable with this column's name, and the icon class comes from
		/// SetSortIcon for the same column; the lambda captures column for each header.
		/// </summary>
		private void AddSortableHeader(RenderTreeBuilder builder, int sequence, string column, string caption)
		{
			builder.OpenRegion(sequence);
			builder.OpenElement(0, "th");
			builder.AddAttribute(1, "class", "sort-th");
			builder.AddAttribute(2, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, new Func<Task>(() => listComponent.SortTable(column))));
			builder.AddContent(3, caption);
			builder.OpenElement(4, "span");
			builder.AddAttribute(5, "class", "fa " + listComponent.SetSortIcon(column));
			builder.CloseElement();
			builder.CloseElement();
			builder.CloseRegion();
		}

		private void BuildRows(RenderTreeBuilder builder)
		{
			// Nothing is rendered until ListComponent holds a page.
			if (listComponent.Data == null)
				return;

			// Row numbers continue across pages: with PageSize 10 and PageNumber 3 the counter
			// starts at 20, so the first row shows 21.
			int rowNumber = data.PageSize * (data.PageNumber - 1);
			foreach (var booth in listComponent.Data.Items)
			{
				rowNumber++;
				builder.OpenElement(0, "tr");

				builder.OpenElement(1, "td");
				builder.AddContent(2, rowNumber);
				builder.CloseElement();

				builder.OpenElement(3, "td");
				builder.AddContent(4, booth.Id);
				builder.CloseElement();

				builder.OpenElement(5, "td");
				if (boothTypes.Items != null)
				{
					try
					{
						// A BoothType of 0 is treated as no type; if the id is not among the
						// loaded types, FirstOrDefault returns null, the exception is caught and
						// the cell stays empty.
						builder.AddContent(6, booth.BoothType != 0 ? boothTypes.Items.FirstOrDefault(r => r.Id == booth.BoothType).Title_Fa : null);
					}
					catch (Exception)
					{
					}
				}
				builder.CloseElement();

				builder.OpenElement(7, "td");
				try
				{
					// The rent-option name is found inside the booth's own type, so both ids must
					// be non-zero; an id that is not found leaves the cell empty through the catch
					// below.
					if (boothTypes.Items != null && booth.BoothType != 0 && booth.RentOptionId != 0)
					{
						builder.AddContent(8, boothTypes.Items.FirstOrDefault(r => r.Id == booth.BoothType)
							.Options.FirstOrDefault(o => o.Id == booth.RentOptionId).Name_Fa);
					}
				}
				catch (Exception)
				{
				}
				builder.CloseElement();

				builder.OpenElement(9, "td");
				builder.AddContent(10, booth.Variant_MeterName_Fa);
				builder.CloseElement();

				builder.OpenElement(11, "td");
				builder.AddContent(12, booth.Owner.PhoneNumber);
				builder.CloseElement();

				builder.OpenElement(13, "td");
				builder.AddContent(14, booth.Owner.FullName_Fa);
				builder.CloseElement();

				builder.OpenElement(15, "td");
				builder.AddContent(16, booth.Name_Fa);
				builder.CloseElement();

				builder.OpenElement(17, "td");
				builder.AddContent(18, booth.RegisterDate);
				builder.CloseElement();

				builder.OpenElement(19, "td");
				builder.AddContent(20, booth.Email);
				builder.CloseElement();

				builder.OpenElement(21, "td");
				builder.OpenElement(22, "a");
				builder.AddAttribute(23, "class", "btn btn-warning  btn-icon  mb-2");
				// The edit and payments links carry the booth id in the path; for id 42 they
				// become "/booth/edit/42" and "/booth/payments/42".
				builder.AddAttribute(24, "href", "/booth/edit/" + booth.Id.ToString());
				builder.AddAttribute(25, "title", CMSLoc["Edit"].Value);
				builder.AddMarkupContent(26, "<i class=\"fa fa-pencil\"></i>");
				builder.CloseElement();
				builder.OpenElement(27, "a");
				builder.AddAttribute(28, "class", "btn btn-success  btn-icon  mb-2");
				builder.AddAttribute(29, "href", "/booth/payments/" + booth.Id.ToString());
				builder.AddAttribute(30, "title", NameLoc["Payments"].Value);
				builder.AddMarkupContent(31, "<i class=\"fa fa-dollar\"></i>");
				builder.CloseElement();
				builder.CloseElement();

				builder.CloseElement();
			}
		}

		/// <summary>
		/// Sends the current filters in request along with ListComponent's paging and sorting
		/// values. On failure data keeps the previous page; on success StateHasChanged re-renders
		/// so the rows and numbering use the new page.
		/// </summary>
		private async Task GetData(string search, int curPage, int pageSize, string sortDir, string sortColumnName)
        {
			var x = await _boothManager.GetAllBoothAsync(request,curPage,pageSize,search,sortDir,sortColumnName);
			if (x.Succeeded)
			{
				this.data = x.Data;
				StateHasChanged();
			}
			
		}

		private Confirm deleteConfirmation { get; set; }
		/// <summary>
		/// Stores the id for ConfirmDelete to read and opens the confirmation dialog.
		/// </summary>
		protected void DeleteItem(int Id)
        {
			selectedId = Id;
			deleteConfirmation.Show();
		}


		/// <summary>
		/// Downloads the whole export as one byte array and hands it to the page's
		/// DownloadFromByteArray script as "Booths.csv" with a text/csv type. The URL carries none
		/// of the values in request.
		/// </summary>
		protected async Task ExportExcel()
        {

			var value = await HttpClient.GetByteArrayAsync(Presentation.Client.Infrastructure.Routes.Url.CoreApi + "/v1/fa/Admin/Export/Booth/List");
			await JS.InvokeVoidAsync("DownloadFromByteArray", value, $"Booths.csv", "text/csv");
		}
		

		protected async Task ConfirmDelete(bool deleteConfirmed)
        {
		}
		private int selectedId { get; set; }

		[Inject] HttpClient HttpClient { get; set; }

		[Inject] IBootcampRegistrationManager _bootcampRegistrationManager { get; set; }
		[Inject] IPaymentManager _paymentManager { get; set; }
		[Inject] IBoothManager _boothManager { get; set; }
		[Inject] IFormManager _formManager { get; set; }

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

		/// <summary>
		/// Besides the captions, this localizer supplies the "Lan" value that BuildFilters uses to
		/// pick Persian or English names.
		/// </summary>
		[Inject] private IStringLocalizer<CMSResource> CMSLoc { get; set; }
		[Inject] private IJSRuntime JS { get; set; }

	}
}

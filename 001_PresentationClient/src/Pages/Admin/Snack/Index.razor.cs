/*
 * An admin page at /snacks, open only to authorized users, that shows snacks in a paged table and
 * lets the user delete them. The hand-built render tree hosts a ListComponent, which calls GetData
 * to load a page through the snack manager. GetData stores the result in the data field and
 * rerenders. The row template reads the captured listComponent's Data rather than that field. A
 * delete click records the snack's Id and opens a Confirm dialog, whose answer drives the delete
 * call and a list refresh.
 */
using Shared.Resources;
using Shared.Resources.Exhibition;
using Shared.Responses.Exhibition.Snack;
using Shared.Wrapper;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Routing;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.Extensions.Localization;
using Microsoft.JSInterop;
using Presentation.Client.Components.CrudComponents;
using Presentation.Client.Infrastructure.Managers.BootcampRegistration;
using Presentation.Client.Infrastructure.Managers.Booth;
using Presentation.Client.Infrastructure.Managers.Form;
using Presentation.Client.Infrastructure.Managers.Identity.Users;
using Presentation.Client.Infrastructure.Managers.Identity.Roles;
using Presentation.Client.Infrastructure.Managers.Preferences;
using Presentation.Client.Infrastructure.Managers.Payment;
using Presentation.Client.Infrastructure.Managers.Snack;
using Presentation.Client.Infrastructure.Authentication;
using Presentation.Client.Infrastructure.Extensions;
using Presentation.Client.Infrastructure.Managers.Interceptors;
using System;
using System.Net.Http;
using System.Threading.Tasks;
using Blazored.LocalStorage;
using Presentation.Client.Infrastructure.Managers.Identity.Authentication;
using Presentation.Client.Infrastructure.Managers.Identity.Account;
using Newtonsoft.Json;

namespace Presentation.Client.Pages.Admin.Snack
{
	[Authorize]
	[Route("/snacks")]
	public class Index : ComponentBase
	{
		#region Fields
		/// <summary>
		/// Blank instance passed to the list component as its Item parameter.
		/// </summary>
		private SnackResponse item = new();
		/// <summary>
		/// Starts as an empty list, so the first render passes a non-null Data before any fetch.
		/// GetData replaces it after each successful load.
		/// </summary>
		private PaginatedList<SnackResponse> data = new();
		/// <summary>
		/// Set by the reference capture in BuildRenderTree. RenderRows and ConfirmDelete both
		/// dereference it, so they rely on that capture having run.
		/// </summary>
		ListComponent<SnackResponse> listComponent;

		[Inject] private ISnackManager _snackManager { get; set; }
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
		#endregion

		#region Render
		/// <summary>
		/// Builds a card whose header shows a localized title and whose body holds the list, with
		/// the Confirm dialog placed after the card. Sequence numbers are fixed per call site so
		/// Blazor's diff can match nodes between renders. They must not be made to vary at run
		/// time.
		/// </summary>
		protected override void BuildRenderTree(RenderTreeBuilder builder)
		{
			builder.OpenElement(0, "div");
			builder.AddAttribute(1, "class", "card card-xl-stretch mb-xl-8");

			builder.OpenElement(2, "div");
			builder.AddAttribute(3, "class", "card-header ");
			builder.AddContent(4, CMSLoc["RecordsList"].Value);
			builder.CloseElement();

			builder.AddMarkupContent(5, "\r\n\t");

			builder.OpenElement(6, "div");
			builder.AddAttribute(7, "class", "card-body");

			builder.OpenComponent<ListComponent<SnackResponse>>(8);
			builder.AddAttribute(9, "Item", item);
			builder.AddAttribute(10, "Data", data);
			// The list component calls this with search text, page number, page size, sort
			// direction and sort column, in that order.
			builder.AddAttribute(11, "GetData", new Func<string, int, int, string, string, Task>(GetData));
			builder.AddAttribute(12, "TableHeader", (RenderFragment)RenderTableHeader);
			builder.AddAttribute(13, "RowTemplate", (RenderFragment)RenderRows);
			builder.AddComponentReferenceCapture(14, reference => listComponent = (ListComponent<SnackResponse>)reference);
			builder.CloseComponent();

			builder.CloseElement();
			builder.CloseElement();

			builder.AddMarkupContent(15, "\r\n\r\n");

			builder.OpenComponent<Confirm>(16);
			// The dialog reports the user's yes or no as a bool to ConfirmDelete.
			builder.AddAttribute(17, "ConfirmationChanged", EventCallback.Factory.Create<bool>(this, ConfirmDelete));
			builder.AddAttribute(18, "ConfirmationTitle", CMSLoc["Confirm delete"].Value);
			builder.AddAttribute(19, "ConfirmationMessage", CMSLoc["Are you sure you want to delete?"].Value);
			builder.AddComponentReferenceCapture(20, reference => deleteConfirmation = (Confirm)reference);
			builder.CloseComponent();
		}

		private void RenderTableHeader(RenderTreeBuilder builder)
		{
			// The names double as localization keys for the header text. Their order must match
			// the cell order in RenderRows, so a column change needs edits in both places.
			var sortableColumns = new[] { "Id", "Name_Fa", "Name_En", "TotalCapacity", "UsedCapacity" };

			builder.OpenElement(0, "tr");
			// Reusing sequence numbers 1 to 4 on every pass is the normal Blazor pattern for
			// loops.
			foreach (var column in sortableColumns)
			{
				builder.OpenElement(1, "th");
				builder.AddAttribute(2, "class", "sort-th");
				builder.AddContent(3, NameLoc[column].Value);
				builder.CloseElement();
				builder.AddMarkupContent(4, "\r\n\t\t\t\t\t");
			}
			builder.OpenElement(5, "th");
			builder.AddContent(6, CMSLoc["Action"].Value);
			builder.CloseElement();
			builder.CloseElement();
		}

		private void RenderRows(RenderTreeBuilder builder)
		{
			// With no data yet, the table body renders empty.
			if (listComponent.Data == null)
				return;

			// Rows come from the list component's own Data, not from this page's data field.
			foreach (var snack in listComponent.Data.Items)
			{
				builder.OpenElement(0, "tr");

				builder.OpenElement(1, "td");
				builder.AddContent(2, snack.Id);
				builder.CloseElement();
				builder.AddMarkupContent(3, "\r\n\t\t\t\t\t\t\t");

				builder.OpenElement(4, "td");
				builder.AddContent(5, snack.Name_Fa);
				builder.CloseElement();
				builder.AddMarkupContent(6, "\r\n\t\t\t\t\t\t\t");

				builder.OpenElement(7, "td");
				builder.AddContent(8, snack.Name_En);
				builder.CloseElement();
				builder.AddMarkupContent(9, "\r\n\t\t\t\t\t\t\t");

				builder.OpenElement(10, "td");
				builder.AddContent(11, snack.TotalCapacity);
				builder.CloseElement();
				builder.AddMarkupContent(12, "\r\n\t\t\t\t\t\t\t");

				builder.OpenElement(13, "td");
				builder.AddContent(14, snack.UsedCapacity);
				builder.CloseElement();
				builder.AddMarkupContent(15, "\r\n\t\t\t\t\t\t\t");

				builder.OpenElement(16, "td");

				builder.OpenElement(17, "a");
				builder.AddAttribute(18, "class", "btn btn-warning  btn-icon  mb-2");
				// Builds the edit URL from the Id, e.g. Id 7 gives "/snack/edit/7".
				builder.AddAttribute(19, "href", "/snack/edit/" + snack.Id.ToString());
				builder.AddAttribute(20, "title", CMSLoc["Edit"].Value);
				builder.AddMarkupContent(21, "<i class=\"fa fa-pencil\"></i>");
				builder.CloseElement();

				builder.AddMarkupContent(22, "\r\n\t\t\t\t\t\t\t\t");

				builder.OpenElement(23, "a");
				builder.AddAttribute(24, "class", "btn btn-danger  btn-icon  mb-2");
				// The lambda captures the foreach variable, which is fresh on each iteration, so
				// each button deletes the Id of its own row.
				builder.AddAttribute(25, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => DeleteItem(snack.Id)));
				builder.AddAttribute(26, "title", CMSLoc["Delete"].Value);
				builder.AddMarkupContent(27, "<i class=\"fa fa-trash\"></i>");
				builder.CloseElement();

				builder.CloseElement();
				builder.CloseElement();
			}
		}
		#endregion

		#region DataGrod
		/// <summary>
		/// Passes only curPage, pageSize and search to the manager. If the call fails, the previous
		/// data stays and no rerender is requested.
		/// </summary>
		private async Task GetData(string search, int curPage, int pageSize, string sortDir, string sortColumnName)
		{
			var response = await _snackManager.GetAllAsync(curPage, pageSize, search);
			if (response.Succeeded)
			{
				data = response.Data;
				// Needed because the new data was assigned outside a UI event, so Blazor would not
				// rerender on its own.
				StateHasChanged();
			}
		}
		#endregion

		#region Delete

		private Confirm deleteConfirmation { get; set; }
		/// <summary>
		/// Holds the Id chosen by DeleteItem until the dialog answers. It is overwritten by the
		/// next delete click.
		/// </summary>
		private int selectedId { get; set; }
		protected void DeleteItem(int Id)
		{
			this.selectedId = Id;
			// The Id must be stored before the dialog opens, because ConfirmDelete takes it from
			// selectedId, not from its argument.
			deleteConfirmation.Show();
		}
		protected async Task ConfirmDelete(bool deleteConfirmed)
		{
			// A "no" answer does nothing. A failed delete also leaves the list as it is and shows
			// no message.
			if (deleteConfirmed)
			{
				var response = await _snackManager.DeleteAsync(this.selectedId);
				if (response.Succeeded)
				{
					// Only a successful delete triggers a reload, through the list component, so
					// the table shows the current rows.
					await listComponent.RefreshData();
				}
			}
		}
		#endregion
	}
}

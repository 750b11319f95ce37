/*
 * A Blazor admin page at /ugcs, open only to authorized users, that shows UGC records in a paged
 * table built by hand in render-tree code and deletes them after a confirmation dialog. The list
 * component gets GetData as a callback, and GetData loads a page through the UGC manager, stores
 * it in data and re-renders. Row markup reads the list component's own Data, so it depends on the
 * captured component reference. Deleting takes two steps: DeleteItem remembers the id and opens
 * the dialog, then ConfirmDelete acts on the answer and asks the list to reload.
 */
using Blazored.LocalStorage;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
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
using Presentation.Client.Infrastructure.Managers.Ugc;
using Shared.Requests.Exhibition.Ugc;
using Shared.Resources;
using Shared.Resources.Exhibition;
using Shared.Responses.Exhibition.Ugc;
using Shared.Wrapper;
using System.Net.Http;
using System.Net.Http.Json;
using System.Threading.Tasks;


namespace Presentation.Client.Pages.Admin.Ugc
{
	[Authorize]
	[Route("/ugcs")]

	public class Index : ComponentBase
	{
		[Inject] private IUgcManager _ugcManager { get; set; }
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

		private UgcResponse item = new UgcResponse();
		private UgcRequest request = new UgcRequest();
		ListComponent<UgcResponse> listComponent;
		/// <summary>
		/// Starts as an empty list so ListComponent receives a non-null Data before the first
		/// fetch; each successful GetData replaces it.
		/// </summary>
		PaginatedList<UgcResponse> data = new PaginatedList<UgcResponse>();
		private Confirm deleteConfirmation { get; set; }
		/// <summary>
		/// Holds the id chosen in DeleteItem until ConfirmDelete runs; it is 0 until a delete
		/// button is first clicked.
		/// </summary>
		private int selectedId { get; set; }

		/// <summary>
		/// Sequence numbers are fixed literals so the renderer can match frames across renders; the
		/// references captured here are what later calls to Show and RefreshData go through.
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

			builder.OpenComponent<ListComponent<UgcResponse>>(7);
			builder.AddAttribute(8, "Item", item);
			builder.AddAttribute(9, "Data", data);
			// The delegate type fixes the argument order: search text, current page, page size,
			// sort direction, sort column name.
			builder.AddAttribute(10, "GetData", new System.Func<string, int, int, string, string, Task>(GetData));
			// An empty fragment, so no extra filter controls are rendered inside the list.
			builder.AddAttribute(11, "FilterContent", (RenderFragment)(filterBuilder => { }));
			builder.AddAttribute(12, "TableHeader", (RenderFragment)BuildHeader);
			builder.AddAttribute(13, "RowTemplate", (RenderFragment)BuildRows);
			// The reference is assigned only once the component exists; until then listComponent
			// is null.
			builder.AddComponentReferenceCapture(14, value => listComponent = (ListComponent<UgcResponse>)value);
			builder.CloseComponent();

			builder.CloseElement();
			builder.CloseElement();

			builder.OpenComponent<Confirm>(15);
			// The dialog's bool answer is routed to ConfirmDelete, which deletes only on true.
			builder.AddAttribute(16, "ConfirmationChanged", EventCallback.Factory.Create<bool>(this, ConfirmDelete));
			builder.AddAttribute(17, "ConfirmationTitle", CMSLoc["Confirm delete"].Value);
			builder.AddAttribute(18, "ConfirmationMessage", CMSLoc["Are you sure you want to delete?"].Value);
			builder.AddComponentReferenceCapture(19, value => deleteConfirmation = (Confirm)value);
			builder.CloseComponent();
		}

		/// <summary>
		/// The four header cells must stay in the same order as the cells BuildRows emits: Id,
		/// Title_Fa, Title_En, then actions.
		/// </summary>
		private void BuildHeader(RenderTreeBuilder builder)
		{
			builder.OpenElement(0, "tr");

			builder.OpenElement(1, "th");
			builder.AddAttribute(2, "class", "sort-th");
			builder.AddContent(3, NameLoc["Id"].Value);
			builder.CloseElement();

			builder.OpenElement(4, "th");
			builder.AddAttribute(5, "class", "sort-th");
			builder.AddContent(6, NameLoc["Title_Fa"].Value);
			builder.CloseElement();

			builder.OpenElement(7, "th");
			builder.AddAttribute(8, "class", "sort-th");
			builder.AddContent(9, NameLoc["Title_En"].Value);
			builder.CloseElement();

			builder.OpenElement(10, "th");
			builder.AddContent(11, CMSLoc["Action"].Value);
			builder.CloseElement();

			builder.CloseElement();
		}

		private void BuildRows(RenderTreeBuilder builder)
		{
			// Rows come from the list component's Data, not this page's data field; nothing is
			// rendered while it is null.
			if (listComponent.Data == null)
			{
				return;
			}

			// Each iteration reuses the same sequence numbers, and with no key set, rows are
			// matched by position between renders.
			foreach (var row in listComponent.Data.Items)
			{
				builder.OpenElement(0, "tr");

				builder.OpenElement(1, "td");
				builder.AddContent(2, row.Id);
				builder.CloseElement();

				builder.OpenElement(3, "td");
				builder.AddContent(4, row.Title_Fa);
				builder.CloseElement();

				builder.OpenElement(5, "td");
				builder.AddContent(6, row.Title_En);
				builder.CloseElement();

				builder.OpenElement(7, "td");

				builder.OpenElement(8, "a");
				builder.AddAttribute(9, "class", "btn btn-warning  btn-icon  mb-2");
				// The edit link is the route plus the id, so id 42 gives "/ugc/edit/42".
				builder.AddAttribute(10, "href", "/ugc/edit/" + row.Id.ToString());
				builder.AddAttribute(11, "title", CMSLoc["Edit"].Value);
				builder.AddMarkupContent(12, "<i class=\"fa fa-pencil\"></i>");
				builder.CloseElement();

				builder.OpenElement(13, "a");
				builder.AddAttribute(14, "class", "btn btn-danger  btn-icon  mb-2");
				// foreach gives each iteration its own row variable, so every button's lambda
				// deletes the id of the row it was rendered for.
				builder.AddAttribute(15, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => DeleteItem(row.Id)));
				builder.AddAttribute(16, "title", CMSLoc["Delete"].Value);
				builder.AddMarkupContent(17, "<i class=\"fa fa-trash\"></i>");
				builder.CloseElement();

				builder.CloseElement();

				builder.CloseElement();
			}
		}

		/// <summary>
		/// Only page number, page size and search text reach GetAllAsync. On failure, data keeps
		/// the previous page and no re-render is triggered.
		/// </summary>
		private async Task GetData(string search, int curPage, int pageSize, string sortDir, string sortColumnName)
		{
			var result = await _ugcManager.GetAllAsync(curPage, pageSize, search);
			if (result.Succeeded)
			{
				data = result.Data;
				// Needed because this runs as a callback from the child; re-rendering passes the
				// new data to ListComponent.
				StateHasChanged();
			}
		}

		/// <summary>
		/// Does not delete anything; it records the id and opens the dialog, leaving the deletion
		/// to ConfirmDelete.
		/// </summary>
		protected void DeleteItem(int Id)
		{
			selectedId = Id;
			deleteConfirmation.Show();
		}

		protected async Task ConfirmDelete(bool deleteConfirmed)
		{
			// A false answer does nothing, and selectedId keeps its value until the next
			// DeleteItem overwrites it.
			if (deleteConfirmed)
			{
				var result = await _ugcManager.DeleteAsync(selectedId);
				if (result.Succeeded)
				{
					// The list is reloaded rather than the row being removed locally. A failed
					// delete shows nothing and leaves the table unchanged.
					await listComponent.RefreshData();
				}
			}
		}
	}
}

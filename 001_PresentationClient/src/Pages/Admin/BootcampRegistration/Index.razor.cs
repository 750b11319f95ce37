/*
 * Shows an admin page that lists bootcamp registrations in a card with a paged table, and lets the
 * user edit or delete each one. The render tree is built by hand. Header and row fragments are
 * handed to a ListComponent, which calls back into GetData for each page and passes the result
 * back in through its Data parameter. Deleting takes two steps: DeleteItem stores the row's id and
 * opens a single shared Confirm dialog. That dialog's callback, ConfirmDelete, then calls the
 * manager and asks the list to reload.
 */
using AutoMapper;
using Blazored.LocalStorage;
using Shared.Requests.Exhibition.BootcampRegistration;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.Extensions.Localization;
using Microsoft.JSInterop;
using Presentation.Client.Components.CrudComponents;
using Presentation.Client.Infrastructure.Authentication;
using Presentation.Client.Infrastructure.Managers.Booth;
using Presentation.Client.Infrastructure.Managers.BootcampRegistration;
using Presentation.Client.Infrastructure.Managers.Form;
using Presentation.Client.Infrastructure.Managers.Identity.Roles;
using Presentation.Client.Infrastructure.Managers.Identity.Users;
using Presentation.Client.Infrastructure.Managers.Interceptors;
using Presentation.Client.Infrastructure.Managers.Payment;
using Presentation.Client.Infrastructure.Managers.Preferences;
using Shared.Resources;
using Shared.Resources.Exhibition;
using Shared.Wrapper;
using System;
using System.Net.Http;
using System.Security.Claims;
using System.Threading.Tasks;

namespace Presentation.Client.Pages.Admin.BootcampRegistration
{
	/// <summary>
	/// Only authenticated users can reach this page, which is served at /bootcampRegistrations.
	/// </summary>
	[Authorize]
    [Route("/bootcampRegistrations")]
    public class Index : ComponentBase
    {
        #region Parameters


        [Inject]
        private IBootcampRegistrationManager _bootcampRegistrationManager { get; set; }

        [Inject]
        private IPaymentManager _paymentManager { get; set; }

        [Inject]
        private IBoothManager _boothManager { get; set; }
        [Inject]
        private IFormManager _formManager { get; set; }

        [Inject]
        private IUserManager _userManager { get; set; }

        [Inject]
        private IRoleManager _roleManager { get; set; }

        [Inject]
        private PreferenceManager _preferenceManager { get; set; }

        [Inject]
        private IHttpInterceptorManager _interceptor { get; set; }

        [Inject]
        private HttpClient _httpClient { get; set; }

        [Inject]
        private IAuthorizationService _authorizationService { get; set; }

        [Inject]
        private BlazorHeroStateProvider _stateProvider { get; set; }

        [Inject]
        private ILocalStorageService _localStorage { get; set; }

        [Inject]
        private NavigationManager _navigationManager { get; set; }

        [Inject]
        private Infrastructure.Managers.Identity.Account.IAccountManager _accountManager { get; set; }

        [Inject]
        private Infrastructure.Managers.Identity.Authentication.IAuthenticationManager _authenticationManager { get; set; }


        [Inject]
        private IStringLocalizer<MenuResource> MenuLoc { get; set; }

        [Inject]
        private IStringLocalizer<ErrorMessageResource> ErrorLoc { get; set; }

        [Inject]
        private IStringLocalizer<BoothResource> BoothLoc { get; set; }

        [Inject]
        private IStringLocalizer<DisplayNameResource> NameLoc { get; set; }

		[Inject]
		private IStringLocalizer<CMSResource> CMSLoc { get; set; }

		[Inject]
		private IJSRuntime JS { get; set; }
        #endregion

        #region Properties

		/// <summary>
		/// item is passed to ListComponent as its Item parameter. data holds the last page returned
		/// by a successful GetData call.
		/// </summary>
		private BootcampRegistrationResponse item = new();
		private PaginatedList<BootcampRegistrationResponse> data = new();

        #endregion


        #region Layout

		/// <summary>
		/// Sequence numbers are fixed literals that rise in source order, so Blazor's diff can
		/// match elements between renders. Gaps such as 5 are allowed, and each fragment keeps its
		/// own range.
		/// </summary>
		protected override void BuildRenderTree(RenderTreeBuilder builder)
		{
			builder.OpenElement(0, "div");
			builder.AddAttribute(1, "class", "card card-xl-stretch mb-xl-8");
			builder.OpenElement(2, "div");
			builder.AddAttribute(3, "class", "card-header ");
			builder.AddContent(4, CMSLoc["RecordsList"].Value);
			builder.CloseElement();
			builder.OpenElement(6, "div");
			builder.AddAttribute(7, "class", "card-body");
			builder.OpenComponent<ListComponent<BootcampRegistrationResponse>>(8);
			builder.AddAttribute(9, "Item", item);
			builder.AddAttribute(10, "Data", data);
			// The delegate must match the callback signature ListComponent expects: search, page,
			// page size, sort direction and sort column.
			builder.AddAttribute(11, "GetData", new Func<string, int, int, string, string, Task>(GetData));
			builder.AddAttribute(12, "TableHeader", new RenderFragment(RenderHeader));
			builder.AddAttribute(24, "RowTemplate", new RenderFragment(RenderRows));
			// listComponent is set only through this capture, and both RenderRows and
			// ConfirmDelete read it.
			builder.AddComponentReferenceCapture(44, value => listComponent = (ListComponent<BootcampRegistrationResponse>)value);
			builder.CloseComponent();
			builder.CloseElement();
			builder.CloseElement();

			// One Confirm instance sits outside the card and serves every row. Its answer arrives
			// in ConfirmDelete.
			builder.OpenComponent<Confirm>(46);
			builder.AddAttribute(47, "ConfirmationChanged", EventCallback.Factory.Create<bool>(this, ConfirmDelete));
			builder.AddAttribute(48, "ConfirmationTitle", CMSLoc["Confirm delete"].Value);
			builder.AddAttribute(49, "ConfirmationMessage", CMSLoc["Are you sure you want to delete?"].Value);
			builder.AddComponentReferenceCapture(50, value => deleteConfirmation = (Confirm)value);
			builder.CloseComponent();
		}

		private void RenderHeader(RenderTreeBuilder builder)
		{
			builder.OpenElement(13, "tr");
			builder.OpenElement(14, "th");
			builder.AddAttribute(15, "class", "sort-th");
			builder.AddContent(16, NameLoc["Id"].Value);
			builder.CloseElement();
			builder.OpenElement(18, "th");
			builder.AddAttribute(19, "class", "sort-th");
			builder.AddContent(20, NameLoc["Title"].Value);
			builder.CloseElement();
			builder.OpenElement(22, "th");
			builder.AddContent(23, CMSLoc["Action"].Value);
			builder.CloseElement();
			builder.CloseElement();
		}

		private void RenderRows(RenderTreeBuilder builder)
		{
			// Rows come from the list component's own Data, not the local field. Nothing is
			// rendered while that is null.
			if (listComponent.Data == null)
				return;

			// Each item becomes one table row. The same sequence numbers repeat on every pass, and
			// with no keys Blazor matches rows by position.
			foreach (var row in listComponent.Data.Items)
			{
				builder.OpenElement(25, "tr");
				builder.OpenElement(26, "td");
				builder.AddContent(27, row.Id);
				builder.CloseElement();
				builder.OpenElement(29, "td");
				builder.AddContent(30, row.Title);
				builder.CloseElement();
				builder.OpenElement(32, "td");
				builder.OpenElement(33, "a");
				builder.AddAttribute(34, "class", "btn btn-warning  btn-icon  mb-2");
				// For example, Id 7 links to /bootcampRegistration/edit/7.
				builder.AddAttribute(35, "href", $"/bootcampRegistration/edit/{row.Id}");
				builder.AddAttribute(36, "title", CMSLoc["Edit"].Value);
				builder.AddMarkupContent(37, "<i class=\"fa fa-pencil\"></i>");
				builder.CloseElement();
				// Adds whitespace markup so the two buttons don't render flush against each other.
				builder.AddMarkupContent(38, "\r\n\t\t\t\t\t\t\t\t");
				builder.OpenElement(39, "a");
				builder.AddAttribute(40, "class", "btn btn-danger  btn-icon  mb-2");
				// The lambda captures this iteration's row, so each delete button passes its own
				// Id.
				builder.AddAttribute(41, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => DeleteItem(row.Id)));
				builder.AddAttribute(42, "title", CMSLoc["Delete"].Value);
				builder.AddMarkupContent(43, "<i class=\"fa fa-trash\"></i>");
				builder.CloseElement();
				builder.CloseElement();
				builder.CloseElement();
			}
		}

        #endregion


        #region Methods

		private ListComponent<BootcampRegistrationResponse> listComponent;

		/// <summary>
		/// Only curPage and pageSize reach the manager. On failure, data keeps its previous page
		/// and no re-render is requested. On success, StateHasChanged pushes the new data into
		/// ListComponent.
		/// </summary>
		private async Task GetData(string search, int curPage, int pageSize, string sortDir, string sortColumnName)
		{
			var response = await _bootcampRegistrationManager.GetAllAsync(curPage, pageSize);
			if (response.Succeeded)
			{
				data = response.Data;
				StateHasChanged();
			}
		}
		private Confirm deleteConfirmation { get; set; }

		/// <summary>
		/// selectedId carries the chosen id from DeleteItem to ConfirmDelete. If another delete is
		/// clicked before confirming, that later id is the one used.
		/// </summary>
		private int selectedId { get; set; }

		protected void DeleteItem(int Id)
		{
			selectedId = Id;
			deleteConfirmation.Show();
		}

		/// <summary>
		/// A declined dialog does nothing. A failed delete leaves the list as it is and shows no
		/// message. A successful one asks the list component to reload its data.
		/// </summary>
		protected async Task ConfirmDelete(bool deleteConfirmed)
		{
			if (deleteConfirmed)
			{
				var response = await _bootcampRegistrationManager.DeleteAsync(selectedId);
				if (response.Succeeded)
				{
					await listComponent.RefreshData();
				}
			}
		}

        #endregion
    }
}

/*
 * A Blazor page at /similarbooths that requires an authorized user and renders inside EmptyLayout.
 * On first load, OnInitializedAsync awaits three lookups one after another: provinces, booth types
 * and the current user's profile. Each lookup replaces its field only when the call succeeds.
 * GetData fetches one page of similar booths into data and then asks for a re-render. GetData uses
 * only the page number and page size; it ignores the search and sort arguments.
 */
namespace Presentation.Client.Pages.Visitor
{
	using System;
	using System.Collections.Generic;
	using System.Threading.Tasks;
	using Microsoft.AspNetCore.Authorization;
	using Microsoft.AspNetCore.Components;
	using Microsoft.AspNetCore.Components.Authorization;
	using Microsoft.Extensions.Localization;
	using System.Net.Http;
	using Blazored.LocalStorage;
	using Presentation.Client.Infrastructure.Authentication;
	using Presentation.Client.Infrastructure.Extensions;
	using Presentation.Client.Infrastructure.Managers.Identity.Roles;
	using Presentation.Client.Infrastructure.Managers.Identity.Users;
	using Presentation.Client.Infrastructure.Managers.Identity.Account;
	using Presentation.Client.Infrastructure.Managers.Identity.Authentication;
	using Presentation.Client.Infrastructure.Managers.Preferences;
	using Presentation.Client.Infrastructure.Managers.Interceptors;
	using Presentation.Client.Shared;
	using global::Shared.Constants.Role;
	using global::Shared.Resources;
	using global::Shared.Resources.Exhibition;
	using global::Shared.Responses.Exhibition.Booth;
	using global::Shared.Wrapper;
	using Presentation.Client.Components.CrudComponents;
	using global::Shared.Responses.Exhibition.Common;
	using global::Shared.Responses.Identity;
	using RolesResource = global::Shared.Resources.RolesResource;
	using Microsoft.JSInterop;
	using Presentation.Client.Infrastructure.Managers.Booth;
	using Presentation.Client.Infrastructure.Managers.BootcampRegistration;
	using Presentation.Client.Infrastructure.Managers.Payment;
	using Presentation.Client.Infrastructure.Managers.Form;

	[Authorize]
	[Layout(typeof(EmptyLayout))]
	[Route("/similarbooths")]
	public partial class SimilarBooths
	{
		#region Parameters
		[Inject] private IBoothManager _boothManager { get; set; }
		[Inject] private IBootcampRegistrationManager _bootcampRegistrationManager { get; set; }

		[Inject] private IPaymentManager _paymentManager { get; set; }
		[Inject] private IFormManager _formManager { get; set; }

		[Inject] private IUserManager _userManager { get; set; }
		[Inject] private IRoleManager _roleManager { get; set; }
		[Inject] private PreferenceManager _preferenceManager { get; set; }

		[Inject] private IHttpInterceptorManager _interceptor { get; set; }
		[Inject] private HttpClient _httpClient { get; set; }

		[Inject] private Microsoft.AspNetCore.Authorization.IAuthorizationService _authorizationService { get; set; }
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

		private PaginationComponent<BoothResponse> paginationComponent;
		/// <summary>
		/// These fields start as empty instances, so they are non-null before the initialization
		/// calls return and they stay non-null if a call fails.
		/// </summary>
		private BoothResponse item = new();
		private PaginatedList<BoothResponse> data = new();
		private ProfileResponse profile = new();

		private PaginatedList<BoothTypeResponse> boothTypes = new();

		private List<ProvinceResponse> provinces = new();
		private Confirm deleteConfirmation { get; set; }
		private int selectedId { get; set; }

		[Parameter]
		public int? Id { get; set; }

		#endregion

		/// <summary>
		/// Only curPage and pageSize reach the server, so a call such as (search "x", 2, 10, "asc",
		/// "Name") asks for page 2 with 10 booths per page, unfiltered and in the server's default
		/// order.
		/// </summary>
		private async Task GetData(string search, int curPage, int pageSize,
			string sortDir, string sortColumnName)
		{
			var response = await _boothManager.GetAllSimilarBoothsAsync(curPage, pageSize);
			// On failure, data keeps whatever page it held before, so the list does not go blank.
			if (response.Succeeded)
			{
				data = response.Data;
				// StateHasChanged is needed because a call that does not arrive through this
				// component's own lifecycle or event handlers would not refresh the view by
				// itself.
				StateHasChanged();
			}
		}

		protected override async Task OnInitializedAsync()
		{
			// The three requests are awaited one after another, so the total wait is the sum of
			// the three, and a failure in one does not stop the others.
			var pResponse = await _boothManager.GetProvincesAsync();
			// Data is assigned only on success, so provinces keeps its empty list on a failed
			// call, and the markup can still call Any() on it.
			if (pResponse.Succeeded)
			{
				provinces = pResponse.Data;
			}

			// Booth types are requested as page 1 with size 100, so at most 100 types are ever
			// loaded here.
			var toResponse = await _boothManager.GetBoothTypesAsync(1, 100);
			if (toResponse.Succeeded)
			{
				boothTypes = toResponse.Data;
			}

			// If this profile call fails, profile stays as the empty instance created at field
			// initialization.
			var fa1Response = await _userManager.GetProfileAsync();
			if (fa1Response.Succeeded)
			{
				profile = fa1Response.Data;
			}
		}
	}
}

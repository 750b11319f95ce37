/*
 * Admin page logic that lists time entries one page at a time, with optional reserved and free
 * filters, and deletes an entry after the user confirms. GetData fetches a page through the time
 * manager and stores it in data. Deletion takes two steps: DeleteItem stores the chosen id and
 * opens the confirmation dialog, then ConfirmDelete deletes that id and asks the list component to
 * reload.
 */
using AutoMapper;
using Blazored.LocalStorage;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.Extensions.Localization;
using Microsoft.JSInterop;
using Presentation.Client.Components.CrudComponents;
using Presentation.Client.Infrastructure.Authentication;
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
using Presentation.Client.Infrastructure.Managers.Time;
using Shared.Requests;
using Shared.Resources;
using Shared.Resources.Exhibition;
using Shared.Responses.Exhibition.Time;
using Shared.Responses.Identity;
using Shared.Wrapper;
using System;
using System.Net.Http;
using System.Threading.Tasks;
namespace Presentation.Client.Pages.Admin.Time
{
	[Authorize]
	public partial class Index
	{
		/// <summary>
		/// ConfirmDelete calls this reference after a successful delete, so it must be assigned
		/// before any confirmation arrives.
		/// </summary>
		private ListComponent<TimeResponse> listComponent;
		private TimeResponse item = new TimeResponse();
		/// <summary>
		/// Starts as an empty list and is replaced only when a fetch succeeds, so a failed fetch
		/// leaves the previous page on screen.
		/// </summary>
		private PaginatedList<TimeResponse> data = new PaginatedList<TimeResponse>();

		[Inject] private ITimeManager _timeManager { get; set; }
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
		/// Null means the filter is off; both values go to GetAllAsync unchanged.
		/// </summary>
		private bool? onlyReserved { get; set; }
		private bool? onlyFree { get; set; }
		/// <summary>
		/// Empty text turns the filter off. Any other text that does not parse still sets false,
		/// because TryParse outputs false on failure: "True" gives true, "yes" gives false.
		/// </summary>
		private void OnReservedChanged(object args)
		{
			if (string.IsNullOrEmpty(args.ToString()))
			{
				onlyReserved = null;
				return;
			}
			bool.TryParse(args.ToString(), out bool result);
			onlyReserved = result;
		}

		/// <summary>
		/// Only the page number, the page size and the two filters reach the manager; the search
		/// and sort arguments are ignored here.
		/// </summary>
		private async Task GetData(string search, int curPage, int pageSize, string sortDir, string sortColumnName)
		{
			var response = await _timeManager.GetAllAsync(curPage, pageSize, onlyReserved, onlyFree);
			if (response.Succeeded)
			{
				data = response.Data;
				// The page is told to re-render here because data changes after the awaited call.
				StateHasChanged();
			}
		}
		/// <summary>
		/// The id is kept in selectedId so ConfirmDelete can read it after the dialog closes.
		/// </summary>
		protected void DeleteItem(int Id)
		{
			selectedId = Id;
			deleteConfirmation.Show();
		}
		private Confirm deleteConfirmation { get; set; }
		private int selectedId { get; set; }
		protected async Task ConfirmDelete(bool deleteConfirmed)
		{
			// A declined dialog, or a failed delete, leaves the list as it was and shows no
			// message.
			if (deleteConfirmed)
			{
				var response = await _timeManager.DeleteAsync(selectedId);
				if (response.Succeeded)
				{
					await listComponent.RefreshData();
				}
			}
		}
	}
}

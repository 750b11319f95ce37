/*
 * Admin page at /events, open only to authorized users, that lists events one page at a time and
 * deletes an event after the user confirms. GetData fetches one page through the event manager,
 * filtered by the search text, and stores it in data for display. Deleting takes two steps that
 * share selectedId: DeleteItem records the id and opens the confirmation dialog, then
 * ConfirmDelete receives the user's answer, deletes that id and reloads the list.
 */
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Presentation.Client.Components.CrudComponents;
using Presentation.Client.Infrastructure.Authentication;
using Presentation.Client.Infrastructure.Managers.BootcampRegistration;
using Presentation.Client.Infrastructure.Managers.Booth;
using Presentation.Client.Infrastructure.Managers.Event;
using Presentation.Client.Infrastructure.Managers.Form;
using Presentation.Client.Infrastructure.Managers.Identity.Account;
using Presentation.Client.Infrastructure.Managers.Identity.Authentication;
using Presentation.Client.Infrastructure.Managers.Identity.Roles;
using Presentation.Client.Infrastructure.Managers.Identity.Users;
using Presentation.Client.Infrastructure.Managers.Interceptors;
using Presentation.Client.Infrastructure.Managers.Payment;
using Presentation.Client.Infrastructure.Managers.Preferences;
using Blazored.LocalStorage;
using Microsoft.Extensions.Localization;
using Microsoft.JSInterop;
using Shared.Requests.Exhibition.Event;
using Shared.Resources;
using Shared.Resources.Exhibition;
using Shared.Responses.Exhibition.Event;
using Shared.Wrapper;
using System.Net.Http;
using System.Threading.Tasks;

namespace Presentation.Client.Pages.Admin.Event
{
	[Authorize]
	[Route("/events")]
	public partial class Index
	{
		[Inject] private IEventManager _eventManager { get; set; }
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

		EventResponse item = new();
		EventRequest request = new();
		PaginatedList<EventResponse> data = new();
		private Confirm deleteConfirmation { get; set; }
		private ListComponent<EventResponse> listComponent;

		/// <summary>
		/// Holds the id from DeleteItem until ConfirmDelete runs. If a second delete is started
		/// before the first is answered, the later id replaces the earlier one.
		/// </summary>
		private int selectedId { get; set; }

		/// <summary>
		/// Only curPage, pageSize and search are passed to GetAllAsync, so sortDir and
		/// sortColumnName have no effect on the page returned. If the call fails, data keeps the
		/// previous page.
		/// </summary>
		private async Task GetData(string search, int curPage, int pageSize, string sortDir, string sortColumnName)
		{
			var responses = await _eventManager.GetAllAsync(curPage, pageSize, search);
			if (responses.Succeeded)
			{
				data = responses.Data;
				// Asks the component to re-render so the newly stored page is shown.
				StateHasChanged();
			}
		}
		protected void DeleteItem(int Id)
		{
			selectedId = Id;
			// This only opens the dialog; nothing is deleted until ConfirmDelete is called with
			// true.
			deleteConfirmation.Show();
		}


		/// <summary>
		/// If the user declines, nothing happens and selectedId keeps its value.
		/// </summary>
		protected async Task ConfirmDelete(bool deleteConfirmed)
		{
			if (deleteConfirmed)
			{
				var response = await _eventManager.DeleteAsync(selectedId);
				// If the delete fails, the list is not reloaded and no message is shown here.
				if (response.Succeeded)
				{
					await listComponent.RefreshData();
				}

			}
		}
	}
}

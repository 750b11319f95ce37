/*
 * Registration page that loads country and province lists and a form definition through the
 * managers, then maps the form into a request whose inputs are localized by the CMS "Lan" string.
 * The page binds to `request` for user edits, and `SubmitForm` sends each non-blank input value
 * back for the same form id. `SubmitForm` reads `form.Id` and `request.Inputs`, which
 * `OnInitializedAsync` sets only when the form load succeeds. The fields `requesting`,
 * `requestStatus` and `requestFailedError` carry the submit outcome to the markup.
 */
using AutoMapper;
using Presentation.Client.Infrastructure.Mappings;
using Presentation.Client.Infrastructure.Managers.BootcampRegistration;
using Presentation.Client.Infrastructure.Managers.Payment;
using Presentation.Client.Infrastructure.Managers.Booth;
using Presentation.Client.Infrastructure.Managers.Form;
using Presentation.Client.Infrastructure.Managers.Identity.Account;
using Presentation.Client.Infrastructure.Managers.Identity.Authentication;
using Presentation.Client.Infrastructure.Managers.Identity.Roles;
using Presentation.Client.Infrastructure.Managers.Identity.Users;
using Presentation.Client.Infrastructure.Managers.Interceptors;
using Presentation.Client.Infrastructure.Managers.Preferences;
using Presentation.Client.Infrastructure.Authentication;

using Blazored.LocalStorage;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.JSInterop;

using Microsoft.Extensions.Localization;
using Shared.Resources;

using Shared.Requests.Exhibition.Form;
using Shared.Responses.Exhibition.Form;
using Shared.Responses.Exhibition.Common;

using Shared.Wrapper;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;
using Presentation.Client.Helpers;




namespace Presentation.Client.Pages.Inoyar
{
	[Authorize]
	[AllowAnonymous]
	[Layout(typeof(Presentation.Client.Shared.AuthLayout))]
	[Route("/inoyar/register")]
	public partial class Register
	{
		#region variables

		/// <summary>
		/// True only while a submit awaits the server; both result branches reset it to false.
		/// </summary>
		private bool requesting;
		/// <summary>
		/// Stays 0 until a submit, then 1 after success or 2 after failure.
		/// </summary>
		private int requestStatus;
		private string requestFailedError;
		private IMapper _mapper;
		/// <summary>
		/// Replaced by CMSLoc["Lan"] on init; the value "fa" selects the Persian fields and text,
		/// and any other value selects English.
		/// </summary>
		private string lan = "fa";
		/// <summary>
		/// Starts empty so the page can render before the form loads; replaced by the mapped form
		/// on success.
		/// </summary>
		private UserFormRequest request = new UserFormRequest();
		private List<CountryResponse> countries = new List<CountryResponse>();
		private List<ProvinceResponse> provinces = new List<ProvinceResponse>();

		public FormResponse form { get; set; }

		#endregion variables

		#region lifecycle

		protected override async Task OnInitializedAsync()
		{
			// The lookups run one after another; a failed result keeps the empty list and no error
			// is shown.
			var countriesResult = await _boothManager.GetCountriesAsync();
			if (countriesResult.Succeeded)
			{
				countries = countriesResult.Data;
			}

			var provincesResult = await _boothManager.GetProvincesAsync();
			if (provincesResult.Succeeded)
			{
				provinces = provincesResult.Data;
			}

			// Set before the form loads so the localization loop below sees the final language.
			lan = CMSLoc["Lan"];

			var formResult = await _formManager.GetFormAndInputsByIdAsync(19);
			if (formResult.Succeeded)
			{
				form = formResult.Data;
				// A fresh mapper is built from FormProfile on each initialization.
				_mapper = new MapperConfiguration(c => c.AddProfile<FormProfile>()).CreateMapper();
				request = _mapper.Map<FormResponse, UserFormRequest>(form);

				if (request.Inputs != null)
				{
					foreach (var input in request.Inputs)
					{
						// For lan "fa" an input gets Name_Fa, DefaultValueFa and PossibleValuesFa;
						// for lan "en" it gets the En counterparts.
						if (lan == "fa")
						{
							input.Name = input.Name_Fa;
							input.Value = input.DefaultValueFa;
							input.PossibleValues = input.PossibleValuesFa;
						}
						else
						{
							input.Name = input.Name_En;
							input.Value = input.DefaultValueEn;
							input.PossibleValues = input.PossibleValuesEn;
						}
						// Taken straight from the localizer, so it matches lan.
						input.Language = CMSLoc["Lan"];
					}
				}

				// Re-renders so the loaded inputs appear without waiting for the next render
				// cycle.
				StateHasChanged();
			}
		}

		#endregion lifecycle

		#region form

		private async Task SubmitForm()
		{
			requesting = true;

			var dynamicForm = new DynamicFormRequest();
			dynamicForm.FormId = form.Id;

			// Inputs are sent by Id, with the Value the user edited or the localized default.
			foreach (var input in request.Inputs)
			{
				// Blank or whitespace values are skipped; for example, inputs valued "a", "" and "
				// " produce one item.
				if (!string.IsNullOrWhiteSpace(input.Value))
				{
					dynamicForm.Items.Add(new DynamicFormInputRequest { Id = input.Id, Value = input.Value });
				}
			}

			// The form id is passed separately from the items.
			var result = await _formManager.RegisterFormByIdAsync(dynamicForm.Items, form.Id);
			if (result.Succeeded)
			{
				requesting = false;
				requestStatus = 1;
				if (lan == "fa")
				{
					// CMSLoc["Lan"] is passed as the alert's first argument; the message text
					// follows lan.
					await JS.SwalSuccess(CMSLoc["Lan"], "اطلاعات با موفقیت ثبت شد . با تشکر");
				}
				else
				{
					await JS.SwalSuccess(CMSLoc["Lan"], "Your information has been successfully submitted");
				}
				StateHasChanged();
			}
			else
			{
				requesting = false;
				requestStatus = 2;
				// The server result's Title is kept for the markup to show; no alert is raised on
				// failure.
				requestFailedError = result.Title;
			}
		}

		#endregion form


		#region service injections

		#region manager

		[Inject] private IBootcampRegistrationManager _bootcampRegistrationManager { get; set; }
		[Inject] private IPaymentManager _paymentManager { get; set; }
		[Inject] private IBoothManager _boothManager { get; set; }
		[Inject] private IFormManager _formManager { get; set; }
		[Inject] private IUserManager _userManager { get; set; }
		[Inject] private IRoleManager _roleManager { get; set; }
		[Inject] private PreferenceManager _preferenceManager { get; set; }
		[Inject] private IHttpInterceptorManager _interceptor { get; set; }

		#endregion manager

		#region HttpClient

		[Inject] private HttpClient _httpClient { get; set; }

		#endregion HttpClient

		#region authorization

		[Inject] private IAuthorizationService _authorizationService { get; set; }
		[Inject] private BlazorHeroStateProvider _stateProvider { get; set; }

		#endregion authorization

		#region storage

		[Inject] private ILocalStorageService _localStorage { get; set; }

		#endregion storage

		#region NavigationManager

		[Inject] private NavigationManager _navigationManager { get; set; }

		#endregion NavigationManager

		#region auth services

		[Inject] private IAccountManager _accountManager { get; set; }
		[Inject] private IAuthenticationManager _authenticationManager { get; set; }

		#endregion auth services

		#region LocalizerService

		[Inject] private IStringLocalizer<MenuResource> MenuLoc { get; set; }
		[Inject] private IStringLocalizer<ErrorMessageResource> ErrorLoc { get; set; }
		[Inject] private IStringLocalizer<global::Shared.Resources.Exhibition.BoothResource> BoothLoc { get; set; }
		[Inject] private IStringLocalizer<DisplayNameResource> NameLoc { get; set; }
		[Inject] private IStringLocalizer<CMSResource> CMSLoc { get; set; }

		#endregion LocalizerService


		

		[Inject] private IJSRuntime JS { get; set; }

		#endregion service injections
	}
}

/*
 * Loads the signed-in user's profile and the country, province and interest lookup lists, then
 * shows them in an editable form and saves the edits. The markup is built by hand with
 * RenderTreeBuilder: BuildRenderTree draws the status alerts and an EditForm, and BuildFormContent
 * fills the form through the AddTextField, AddSelectField, AddLabel and AddValidationMessage
 * helpers. OnInitializedAsync must finish filling the shared request model and lookup lists before
 * the form shows real data. UpdateProfile normalizes the mobile number, submits request, and sets
 * registerStatus, which decides which alert appears on the next render.
 */
using AutoMapper;
using Blazored.LocalStorage;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.Extensions.Localization;
using Microsoft.JSInterop;
using Presentation.Client.Components.FormInputs;
using Presentation.Client.Helpers;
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
using Presentation.Client.Infrastructure.Mappings;
using Presentation.Client.Shared;
using Shared.Requests.Identity;
using Shared.Responses.Exhibition.Booth;
using Shared.Responses.Exhibition.Common;
using Shared.Responses.Identity;
using Shared.Resources;
using Shared.Resources.Exhibition;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Net.Http;
using System.Security.Claims;
using System.Threading.Tasks;

namespace Presentation.Client.Pages.User
{
    [Authorize]
    [Layout(typeof(AuthLayout))]
    [Route("/user/profile")]
    public class Profile : ComponentBase
    {
        /// <summary>
        /// Shared CSS for every InputText and InputSelect emitted by AddTextField and
        /// AddSelectField, so restyling inputs happens in one place.
        /// </summary>
        private const string InputCss = "form-control form-control-solid h-auto py-7 px-6 rounded-lg form-control-bl";

        [Inject] private IBootcampRegistrationManager _bootcampRegistrationManager { get; set; }

        [Inject] private IPaymentManager _paymentManager { get; set; }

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
        private IAccountManager _accountManager { get; set; }

        [Inject]
        private IAuthenticationManager _authenticationManager { get; set; }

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

        /// <summary>
        /// True while EditProfileAsync is awaited; BuildFormContent adds the btn-pulse class to the
        /// submit button while it is set.
        /// </summary>
        private bool registering;
        /// <summary>
        /// 0 shows no alert, 1 shows the success alert, and 2 shows the failure alert with the
        /// localized registerFailedError.
        /// </summary>
        private int registerStatus;
        /// <summary>
        /// Holds response.Title from a failed save, used as the key into ErrorLoc when status 2 is
        /// rendered.
        /// </summary>
        private string registerFailedError;

        /// <summary>
        /// The form model. OnInitializedAsync replaces the whole object after loading, and the
        /// field lambdas read the field each time they run, so they always write into the current
        /// object.
        /// </summary>
        private ProfileRequest request = new();
        /// <summary>
        /// The lookup lists start empty so the first render, which can happen before the awaited
        /// loads finish, loops over nothing.
        /// </summary>
        private List<CountryResponse> countries = new();
        private List<ProvinceResponse> provinces = new();
        private List<InterestResponse> interests = new();

        /// <summary>
        /// Built in OnInitializedAsync with only the UserProfile mapping profile, and used to turn
        /// ProfileResponse into ProfileRequest.
        /// </summary>
        private IMapper _mapper;

        /// <summary>
        /// Sequence numbers are fixed literals so the renderer's diff can match frames between
        /// renders; each branch of a condition uses its own numbers (2 versus 3).
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            if (registerStatus == 1)
            {
                builder.OpenElement(0, "div");
                builder.AddAttribute(1, "class", "alert alert-success");
                // Any language other than "en" gets the Persian text here, while later checks test
                // for "fa" directly.
                if (CMSLoc["Lan"] != "en")
                    builder.AddMarkupContent(2, "\tاطلاعات شما با موفقیت ثبت گردید.\r\n");
                else
                    builder.AddMarkupContent(3, "\tYour information has been successfully registered.\r\n");
                builder.CloseElement();
            }

            if (registerStatus == 2)
            {
                builder.OpenElement(4, "div");
                builder.AddAttribute(5, "class", "alert alert-danger");
                builder.AddContent(6, (string)ErrorLoc[registerFailedError]);
                builder.CloseElement();
            }

            // The ChildContent lambda ignores its EditContext and returns BuildFormContent.
            // OnValidSubmit calls UpdateProfile only after the validator in that content passes.
            builder.OpenComponent<EditForm>(7);
            builder.AddAttribute(8, "Model", request);
            builder.AddAttribute(9, "OnValidSubmit", EventCallback.Factory.Create<EditContext>(this, UpdateProfile));
            builder.AddAttribute(10, "ChildContent", (RenderFragment<EditContext>)(context => BuildFormContent));
            builder.CloseComponent();

            // A login link is drawn below the form on every render, whatever registerStatus holds.
            builder.AddMarkupContent(11, "\r\n<br>\r\n\r\n");

            builder.OpenElement(12, "small");
            builder.AddAttribute(13, "class", "form-text  text-center");
            builder.AddContent(14, (string)CMSLoc["RegisteredBefore"]);
            builder.AddContent(15, " ");
            builder.OpenElement(16, "a");
            builder.AddAttribute(17, "href", "/login");
            builder.OpenElement(18, "strong");
            builder.AddContent(19, (string)CMSLoc["Login"]);
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
        }

        /// <summary>
        /// Each field is wrapped in OpenRegion with its own outer sequence so the helpers can
        /// restart numbering at 0 inside. This lets the conditional fields (Persian name and job,
        /// province, interests) appear or vanish without shifting the other frames.
        /// </summary>
        private void BuildFormContent(RenderTreeBuilder builder)
        {
            // ObjectGraphDataAnnotationsValidator also validates nested objects, so rules on
            // request.Profile members take part in validation.
            builder.OpenComponent<ObjectGraphDataAnnotationsValidator>(0);
            builder.CloseComponent();

            builder.OpenRegion(1);
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "form-group  fv-plugins-icon-container");
            AddLabel(builder, 2, NameLoc["Avatar"], " ");
            builder.OpenComponent<InputFileUpload>(6);
            builder.AddAttribute(7, "ID", "Logo");
            builder.AddAttribute(8, "PermittedExtensions", ".png,.jpg");
            builder.AddAttribute(9, "Value", request.Avatar);
            builder.AddAttribute(10, "ValueChanged", EventCallback.Factory.Create<string>(this, value => request.Avatar = value));
            builder.CloseComponent();
            AddValidationMessage(builder, 11, () => request.Avatar);
            builder.CloseElement();
            builder.CloseRegion();

            // Language is set at the end of OnInitializedAsync, so the Persian-name field appears
            // only when the UI language is "fa".
            if (request.Language == "fa")
            {
                AddTextField(builder, 2, NameLoc["Fullname_Fa"], request.FullName_Fa,
                    value => request.FullName_Fa = value, () => request.FullName_Fa);
            }

            AddTextField(builder, 3, NameLoc["Fullname_En"], request.FullName_En,
                value => request.FullName_En = value, () => request.FullName_En, dir: "ltr");

            // Disabled, so the user sees the loaded number but cannot edit it, yet UpdateProfile
            // still normalizes and sends it.
            AddTextField(builder, 4, NameLoc["Mobile"], request.Mobile,
                value => request.Mobile = value, () => request.Mobile, dir: "ltr", id: "mobile", disabled: true, name: "mobile");

            // InputSelect<int?> parses the option values "1" and "2" into the int; the empty first
            // option leaves Gender null.
            AddSelectField(builder, 5, NameLoc["Gender"], " ", request.Gender,
                value => request.Gender = value, () => request.Gender, options =>
                {
                    options.AddMarkupContent(0, "<option></option>");
                    options.OpenElement(1, "option");
                    options.AddAttribute(2, "value", "1");
                    options.AddContent(3, (string)NameLoc["Male"]);
                    options.CloseElement();
                    options.OpenElement(4, "option");
                    options.AddAttribute(5, "value", "2");
                    options.AddContent(6, (string)NameLoc["Female"]);
                    options.CloseElement();
                });

            AddTextField(builder, 6, NameLoc["Email"], request.Email,
                value => request.Email = value, () => request.Email, id: "email", type: "email", name: "email");

            if (request.Language == "fa")
            {
                // These Profile fields dereference request.Profile, so the mapped request must
                // carry a non-null Profile.
                AddTextField(builder, 7, NameLoc["Job_Fa"], request.Profile.Job_Fa,
                    value => request.Profile.Job_Fa = value, () => request.Profile.Job_Fa);
            }

            AddTextField(builder, 8, NameLoc["Job_En"], request.Profile.Job_En,
                value => request.Profile.Job_En = value, () => request.Profile.Job_En, dir: "ltr");

            AddTextField(builder, 9, NameLoc["Company"], request.Profile.Company,
                value => request.Profile.Company = value, () => request.Profile.Company, dir: "ltr");

            AddTextField(builder, 10, NameLoc["LinkedIn"], request.Profile.Linkedin,
                value => request.Profile.Linkedin = value, () => request.Profile.Linkedin, dir: "ltr");

            // The option value is the country Id, and the label language follows CMSLoc["Lan"];
            // sequences 3 and 4 keep the two branches apart.
            AddSelectField(builder, 11, NameLoc["Country"], "  ", request.Profile.Country,
                value => request.Profile.Country = value, () => request.Profile.Country, options =>
                {
                    options.AddMarkupContent(0, "<option></option>");
                    foreach (var e in countries)
                    {
                        options.OpenElement(1, "option");
                        options.AddAttribute(2, "value", e.Id);
                        if (CMSLoc["Lan"] == "fa")
                            options.AddContent(3, e.Name_Fa);
                        else
                            options.AddContent(4, e.Name_En);
                        options.CloseElement();
                    }
                });

            // GetValueOrDefault turns an unset country into 0, so the province select is hidden
            // until country 1 is chosen. Choosing it fires ValueChanged on this component, which
            // re-renders and reveals the select.
            if (request.Profile.Country.GetValueOrDefault() == 1)
            {
                AddSelectField(builder, 12, NameLoc["Province"], "  ", request.Profile.Province,
                    value => request.Profile.Province = value, () => request.Profile.Province, options =>
                    {
                        options.AddMarkupContent(0, "<option></option>");
                        foreach (var c in provinces)
                        {
                            options.OpenElement(1, "option");
                            options.AddAttribute(2, "value", c.Id);
                            if (CMSLoc["Lan"] == "fa")
                                options.AddContent(3, c.Name_Fa);
                            else
                                options.AddContent(4, c.Name_En);
                            options.CloseElement();
                        }
                    });
            }

            // The interests block is skipped entirely when the lookup returned no entries.
            if (interests.Any())
            {
                builder.OpenRegion(13);
                builder.OpenElement(0, "div");
                builder.AddAttribute(1, "class", "form-group fv-plugins-icon-container");
                AddLabel(builder, 2, NameLoc["Interests"], "  ");
                builder.OpenComponent<MultiSelect>(6);
                builder.AddAttribute(7, "Id", "interests");
                builder.AddAttribute(8, "PlaceHolder", (string)NameLoc["SelectInterests"]);
                builder.AddAttribute(9, "Value", request.Profile.Interests);
                builder.AddAttribute(10, "ValueChanged", EventCallback.Factory.Create<List<int>>(this, value => request.Profile.Interests = value));
                // One optgroup is drawn per interest category, labeled with its Name, and each
                // item's Code becomes the option value that MultiSelect binds into the List<int>.
                builder.AddAttribute(11, "Options", (RenderFragment)(options =>
                {
                    foreach (var c in interests)
                    {
                        options.OpenElement(0, "optgroup");
                        options.AddAttribute(1, "label", c.Name);
                        foreach (var f in c.List)
                        {
                            options.OpenElement(2, "option");
                            options.AddAttribute(3, "value", f.Code);
                            options.AddContent(4, f.Presentation);
                            options.CloseElement();
                        }
                        options.CloseElement();
                    }
                }));
                builder.CloseComponent();
                AddValidationMessage(builder, 12, () => request.Profile.Interests);
                builder.CloseElement();
                builder.CloseRegion();
            }

            builder.OpenElement(14, "div");
            builder.AddAttribute(15, "class", "container-login100-form-btn");
            builder.OpenElement(16, "button");
            // When not registering, null concatenates as empty, leaving only the base classes plus
            // a trailing space.
            builder.AddAttribute(17, "class", "login100-form-btn btn-hero-success " + (registering ? "btn-pulse" : null));
            builder.AddAttribute(18, "type", "submit");
            builder.AddContent(19, (string)CMSLoc["Send"]);
            builder.CloseElement();
            builder.CloseElement();

            // Lists every validation message for the form in one place, in addition to the
            // per-field messages.
            builder.OpenComponent<ValidationSummary>(20);
            builder.CloseComponent();
        }

        /// <summary>
        /// Uses four sequence numbers, from sequence to sequence+3, so callers pass 2 and place
        /// their next frame at 6.
        /// </summary>
        private static void AddLabel(RenderTreeBuilder builder, int sequence, string text, string spacing)
        {
            builder.OpenElement(sequence, "label");
            builder.AddAttribute(sequence + 1, "class", "font-size-h6 font-weight-bolder text-dark");
            // spacing is appended as raw markup after the red asterisk, while text goes through
            // AddContent and is HTML-encoded.
            builder.AddMarkupContent(sequence + 2, "<span class=\"text-danger\">*</span>" + spacing);
            builder.AddContent(sequence + 3, text);
            builder.CloseElement();
        }

        /// <summary>
        /// Uses sequence and sequence+1. The For expression names the model member whose messages
        /// are shown.
        /// </summary>
        private static void AddValidationMessage<TValue>(RenderTreeBuilder builder, int sequence, Expression<Func<TValue>> valueExpression)
        {
            builder.OpenComponent<ValidationMessage<TValue>>(sequence);
            builder.AddAttribute(sequence + 1, "For", valueExpression);
            builder.CloseComponent();
        }

        /// <summary>
        /// Uses local sequences 0 to 18 inside its own region. The optional dir, id and disabled
        /// attributes keep fixed slots 7 to 9, which are simply skipped when not given. The name
        /// defaults to "username" unless overridden.
        /// </summary>
        private void AddTextField(RenderTreeBuilder builder, int sequence, string label, string value, Action<string> setValue,
            Expression<Func<string>> valueExpression, string dir = null, string id = null, bool disabled = false,
            string type = "text", string name = "username")
        {
            builder.OpenRegion(sequence);
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "form-group fv-plugins-icon-container");
            AddLabel(builder, 2, label, " ");
            builder.OpenComponent<InputText>(6);
            if (dir != null)
                builder.AddAttribute(7, "dir", dir);
            if (id != null)
                builder.AddAttribute(8, "id", id);
            if (disabled)
                builder.AddAttribute(9, "disabled", true);
            builder.AddAttribute(10, "class", InputCss);
            builder.AddAttribute(11, "type", type);
            builder.AddAttribute(12, "name", name);
            builder.AddAttribute(13, "autocomplete", "off");
            builder.AddAttribute(14, "Value", value);
            builder.AddAttribute(15, "ValueChanged", EventCallback.Factory.Create<string>(this, setValue));
            // InputBase needs ValueExpression to build the field identifier for the EditContext;
            // without it the input throws when rendered.
            builder.AddAttribute(16, "ValueExpression", valueExpression);
            builder.CloseComponent();
            AddValidationMessage(builder, 17, valueExpression);
            builder.CloseElement();
            builder.CloseRegion();
        }

        /// <summary>
        /// Emits the same region layout as AddTextField, and the caller supplies the option markup
        /// as a RenderFragment.
        /// </summary>
        private void AddSelectField(RenderTreeBuilder builder, int sequence, string label, string spacing, int? value,
            Action<int?> setValue, Expression<Func<int?>> valueExpression, RenderFragment options)
        {
            builder.OpenRegion(sequence);
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "form-group");
            AddLabel(builder, 2, label, spacing);
            builder.OpenComponent<InputSelect<int?>>(6);
            builder.AddAttribute(7, "class", InputCss);
            builder.AddAttribute(8, "Value", value);
            builder.AddAttribute(9, "ValueChanged", EventCallback.Factory.Create<int?>(this, setValue));
            builder.AddAttribute(10, "ValueExpression", valueExpression);
            builder.AddAttribute(11, "ChildContent", options);
            builder.CloseComponent();
            AddValidationMessage(builder, 12, valueExpression);
            builder.CloseElement();
            builder.CloseRegion();
        }

        /// <summary>
        /// The loads run one after another. The "+98 " default survives only if GetProfileAsync
        /// fails, because a successful load replaces request.
        /// </summary>
        protected override async Task OnInitializedAsync()
        {
            request.Mobile = "+98 ";
            var countriesResult = await _boothManager.GetCountriesAsync();
            countries = countriesResult.Data ?? new();

            var provincesResult = await _boothManager.GetProvincesAsync();
            provinces = provincesResult.Data ?? new();

            var interestsResult = await _boothManager.GetInterestsAsync();
            // Unlike the two lists above, this takes Data as is without an empty fallback.
            interests = interestsResult.Data;

            var mapperConfig = new MapperConfiguration(c => { c.AddProfile<UserProfile>(); });
            _mapper = mapperConfig.CreateMapper();

            var profileResult = await _userManager.GetProfileAsync();

            if (profileResult.Succeeded)
            {
                // The mapping creates a new ProfileRequest, so everything set on the old one,
                // including the mobile default, is dropped.
                request = _mapper.Map<ProfileResponse, ProfileRequest>(profileResult.Data);
                // The stored number is prefixed with a plus, e.g. "989121234567" becomes
                // "+989121234567" for display.
                request.Mobile = "+" + request.Mobile;
            }
            // Set after the mapping so it lands on the final request object; BuildFormContent and
            // the server both see it.
            request.Language = CMSLoc["Lan"];
        }

        /// <summary>
        /// Runs after every render, not only the first. Any failure from the TelInput JavaScript
        /// call is swallowed, so a missing function does not break the page.
        /// </summary>
        protected override async Task OnAfterRenderAsync(bool firstRender)
        {
            try
            {
                await JS.InvokeVoidAsync("TelInput");
            }
            catch
            {
            }
        }

        /// <summary>
        /// Called by the EditForm only after validation succeeds.
        /// </summary>
        private async Task UpdateProfile()
        {
            // In English the Persian-name field is not rendered, so the English name is copied in
            // to fill it; the failure branch clears it again.
            if (CMSLoc["Lan"] == "en")
                request.FullName_Fa = request.FullName_En;

            // Maps Persian digits to ASCII digits so the prefix checks below see plain digits.
            request.Mobile = request.Mobile.Replace("۰", "0")
                                            .Replace("۱", "1")
                                            .Replace("۲", "2")
                                            .Replace("۳", "3")
                                            .Replace("۴", "4")
                                            .Replace("۵", "5")
                                            .Replace("۶", "6")
                                            .Replace("۷", "7")
                                            .Replace("۸", "8")
                                            .Replace("۹", "9");

            // Spaces are removed, e.g. "+98 912..." becomes "+98912...".
            request.Mobile = request.Mobile.Replace(" ", "");

            // A local number like "09121234567" loses "09", leaving "121234567", which becomes
            // "+989121234567".
            if (request.Mobile.StartsWith("09"))
            {
                request.Mobile = request.Mobile.Substring(2);
                request.Mobile = "+989" + request.Mobile;
            }

            // Handles a country code typed before a leading zero: "+9809121234567" becomes
            // "+989121234567".
            if (request.Mobile.StartsWith("+9809"))
            {
                request.Mobile = request.Mobile.Replace("+9809", "+989");
            }

            // Set before the await; Blazor re-renders when the handler first yields, so the pulse
            // shows while the request runs.
            registering = true;
            var response = await _userManager.EditProfileAsync(request);
            // On success the alert state is set, and the handler's completion triggers the
            // re-render that shows the success alert.
            if (response.Succeeded)
            {
                registering = false;
                registerStatus = 1;

                // The popup text is chosen by language, and the language code is passed along to
                // the helper.
                if (CMSLoc["Lan"] == "fa")
                    await IJsRuntimeExtension.SwalSuccess(JS, CMSLoc["Lan"], "اطلاعات با موفقیت ثبت شد . با تشکر");
                else
                    await IJsRuntimeExtension.SwalSuccess(JS, CMSLoc["Lan"], "Your information has been successfully submitted");
            }
            else
            {
                // Clears the name copied in at the start so the form does not keep it after a
                // failed save in English.
                if (CMSLoc["Lan"] == "en")
                    request.FullName_Fa = null;
                registering = false;
                registerStatus = 2;
                // The same Title serves as the ErrorLoc key for the alert and as the popup
                // message.
                registerFailedError = response.Title;

                await IJsRuntimeExtension.SwalError(JS, CMSLoc["Lan"], response.Title);
            }
        }
    }
}

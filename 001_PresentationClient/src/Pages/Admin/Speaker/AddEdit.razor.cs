/*
 * Renders a create-or-edit form for a speaker record as a hand-built Blazor render tree, choosing
 * edit mode whenever the route supplies an Id. OnParametersSetAsync fills the shared request
 * model, either from the speaker manager when editing or as a blank model with a mobile prefix
 * when creating. OnAfterRender discards a leftover edited model once the page is on the create
 * route. BuildRenderTree wraps an EditForm around BuildFormFields, which binds the avatar, text
 * and role fields to that same request object. On valid submit, SubmitForm normalizes the mobile
 * number, sends an add or edit call, and then either navigates to the speaker list or keeps the
 * error title for the alert.
 */
using AutoMapper;
using Blazored.LocalStorage;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.JSInterop;
using Presentation.Client.Components.FormInputs;
using Presentation.Client.Infrastructure.Authentication;
using Presentation.Client.Infrastructure.Extensions;
using Presentation.Client.Infrastructure.Managers;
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
using Presentation.Client.Infrastructure.Mappings;
using Shared.Requests.Exhibition.Speaker;
using Shared.Responses.Exhibition.Speaker;
using System.Linq.Expressions;


namespace Presentation.Client.Pages.Admin.Speaker
{
    /// <summary>
    /// Only the edit route carries an Id, so Id.HasValue is what every method here checks to tell
    /// edit mode from create mode.
    /// </summary>
    [Authorize]
    [Route("/speaker/edit/{Id:int}")]
    [Route("/speaker/create")]
    public class AddEdit : ComponentBase
    {
        /// <summary>
        /// Shared by every text input and by the role select, so changing it restyles all of them
        /// at once.
        /// </summary>
        private const string InputClass = "form-control form-control-solid h-auto py-7 px-6 rounded-lg form-control-bl";
        /// <summary>
        /// Raw markup that is added before a label; in BuildTextField the required flag only
        /// decides whether this marker is drawn.
        /// </summary>
        private const string RequiredMarker = "<span class=\"text-danger\">*</span> ";

        /// <summary>
        /// The array order fixes the stored role number: BuildRoleOptions gives entry i the option
        /// value i + 1. The first title is therefore role 1 and the seventh is role 7. Reordering
        /// or inserting entries changes which role an existing number refers to.
        /// </summary>
        private static readonly string[] RoleTitles =
        {
            "سخنران",
            "منتور",
            "پنلیست",
            "داور",
            "صاحب سخن",
            "شرکت یا استارتاپ",
            "مدرس"
        };

        /// <summary>
        /// True while a submit is running; it only adds the btn-pulse class to the send button.
        /// </summary>
        private bool requesting;
        /// <summary>
        /// Stays 0 until a request finishes; 1 means success and 2 means failure. Only 2 is
        /// rendered, as the alert holding requestFailedError.
        /// </summary>
        private int requestStatus;
        private string requestFailedError;

        /// <summary>
        /// Inject Services
        /// </summary>
        # region Injects

        [Inject]
        private ISpeakerManager _speakerManager { get; set; }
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
        [Inject] private Microsoft.Extensions.Localization.IStringLocalizer<global::Shared.Resources.MenuResource> MenuLoc { get; set; }
        [Inject] private Microsoft.Extensions.Localization.IStringLocalizer<global::Shared.Resources.ErrorMessageResource> ErrorLoc { get; set; }
        [Inject] private Microsoft.Extensions.Localization.IStringLocalizer<global::Shared.Resources.Exhibition.BoothResource> BoothLoc { get; set; }
        [Inject] private Microsoft.Extensions.Localization.IStringLocalizer<global::Shared.Resources.DisplayNameResource> NameLoc { get; set; }
        [Inject] private Microsoft.Extensions.Localization.IStringLocalizer<global::Shared.Resources.CMSResource> CMSLoc { get; set; }
        [Inject] private IJSRuntime JS { get; set; }
        #endregion Injects

        [Parameter]
        public int? Id { get; set; }
        /// <summary>
        /// The single model bound to the EditForm. Loading and resetting replace the whole object
        /// rather than clearing its fields, and every field lambda reads and writes through this
        /// field.
        /// </summary>
        SpeakerRequest request = new();
        string uploadLink = "";

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            // The error alert has fixed sequence numbers 0 to 2 whether or not it is rendered, so
            // the card keeps stable sequences 3 and up in both cases.
            if (requestStatus == 2)
            {
                builder.OpenElement(0, "div");
                builder.AddAttribute(1, "class", "alert alert-danger");
                builder.AddContent(2, requestFailedError);
                builder.CloseElement();
            }

            builder.OpenElement(3, "div");
            builder.AddAttribute(4, "class", "card card-xl-stretch mb-xl-8");

            builder.OpenElement(5, "div");
            builder.AddAttribute(6, "class", "card-header ");
            // The two titles use different sequence numbers (7 and 8), so the diff sees a
            // different frame when the mode switches.
            if (!Id.HasValue)
                builder.AddContent(7, CMSLoc["CreateTitle"].Value);
            else
                builder.AddContent(8, CMSLoc["EditTitle"].Value);
            builder.CloseElement();

            builder.OpenElement(9, "div");
            builder.AddAttribute(10, "class", "card-body");
            builder.OpenComponent<EditForm>(11);
            builder.AddAttribute(12, "Model", request);
            // EditForm calls SubmitForm only after the DataAnnotationsValidator added in
            // BuildFormFields reports the model as valid.
            builder.AddAttribute(13, "OnValidSubmit", EventCallback.Factory.Create<EditContext>(this, SubmitForm));
            // The EditContext argument is ignored; the child content is always BuildFormFields,
            // which reads the request field directly.
            builder.AddAttribute(14, "ChildContent", (RenderFragment<EditContext>)(context => BuildFormFields));
            builder.CloseComponent();
            builder.CloseElement();

            builder.CloseElement();
        }

        /// <summary>
        /// Each field helper is wrapped in its own region, or opens one itself, so the helpers can
        /// restart their sequence numbers at 0 without clashing with one another.
        /// </summary>
        private void BuildFormFields(RenderTreeBuilder builder)
        {
            builder.OpenComponent<DataAnnotationsValidator>(0);
            builder.CloseComponent();

            builder.OpenRegion(1);
            BuildAvatarField(builder);
            builder.CloseRegion();

            BuildTextField(builder, 2, "Fullname_Fa", true, request.FullName_Fa, value => request.FullName_Fa = value, () => request.FullName_Fa);
            BuildTextField(builder, 3, "Fullname_En", true, request.FullName_En, value => request.FullName_En = value, () => request.FullName_En);
            BuildTextField(builder, 4, "Mobile", true, request.Mobile, value => request.Mobile = value, () => request.Mobile, "mobile", "ltr");
            BuildTextField(builder, 5, "Email", true, request.Email, value => request.Email = value, () => request.Email);
            BuildTextField(builder, 6, "Company_Fa", false, request.Company_Fa, value => request.Company_Fa = value, () => request.Company_Fa);
            BuildTextField(builder, 7, "Company_En", false, request.Company_En, value => request.Company_En = value, () => request.Company_En);
            BuildTextField(builder, 8, "LinkedIn", false, request.LinkedIn, value => request.LinkedIn = value, () => request.LinkedIn);
            BuildTextField(builder, 9, "Expertise", false, request.Expertise, value => request.Expertise = value, () => request.Expertise);
            BuildTextField(builder, 10, "Description_Fa", false, request.Description_Fa, value => request.Description_Fa = value, () => request.Description_Fa);
            BuildTextField(builder, 11, "Description_En", false, request.Description_En, value => request.Description_En = value, () => request.Description_En);

            builder.OpenRegion(12);
            BuildRoleField(builder);
            builder.CloseRegion();

            builder.OpenElement(13, "div");
            builder.AddAttribute(14, "class", "form-group");
            builder.OpenElement(15, "button");
            // When not requesting, the concatenation adds nothing, so the class is just "btn
            // btn-hero-success ".
            builder.AddAttribute(16, "class", "btn btn-hero-success " + (requesting ? "btn-pulse" : null));
            builder.AddAttribute(17, "type", "submit");
            builder.AddContent(18, CMSLoc["Send"].Value);
            builder.CloseElement();
            builder.CloseElement();
        }

        private void BuildAvatarField(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "form-group  fv-plugins-icon-container");
            builder.AddMarkupContent(2, "<label class=\"font-size-h6 font-weight-bolder text-dark\">" + RequiredMarker + "تصویر یا لوگوی سخنران</label>");
            builder.AddMarkupContent(3, "<div class=\"alert alert-info\">لطفا تصویری مربعی بارگذاری نمایید</div>");
            builder.OpenComponent<InputFileUpload>(4);
            builder.AddAttribute(5, "ID", "EventBg");
            builder.AddAttribute(6, "PermittedExtensions", ".png,.jpg");
            builder.AddAttribute(7, "Value", request.Avatar);
            // The upload component reports its new string value back through this callback, and
            // the ValidationMessage below reports errors for the same Avatar property.
            builder.AddAttribute(8, "ValueChanged", EventCallback.Factory.Create<string>(this, value => request.Avatar = value));
            builder.CloseComponent();
            builder.OpenComponent<ValidationMessage<string>>(9);
            builder.AddAttribute(10, "For", (Expression<Func<string>>)(() => request.Avatar));
            builder.CloseComponent();
            builder.CloseElement();
        }

        private void BuildTextField(RenderTreeBuilder builder, int sequence, string labelKey, bool required, string value,
            Action<string> valueChanged, Expression<Func<string>> valueExpression, string elementId = null, string direction = null)
        {
            // Opening a region keyed by the caller's sequence gives this field its own sequence
            // space, so the fixed 0 to 16 numbers inside can repeat for every field.
            builder.OpenRegion(sequence);
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "form-group");

            builder.OpenElement(2, "label");
            builder.AddAttribute(3, "class", "font-size-h6 font-weight-bolder text-dark");
            if (required)
                builder.AddMarkupContent(4, RequiredMarker);
            builder.AddContent(5, NameLoc[labelKey].Value);
            builder.CloseElement();

            builder.OpenComponent<InputText>(6);
            if (elementId != null)
                builder.AddAttribute(7, "id", elementId);
            if (direction != null)
                builder.AddAttribute(8, "dir", direction);
            builder.AddAttribute(9, "class", InputClass);
            builder.AddAttribute(10, "type", "text");
            builder.AddAttribute(11, "autocomplete", "off");
            builder.AddAttribute(12, "Value", value);
            builder.AddAttribute(13, "ValueChanged", EventCallback.Factory.Create(this, valueChanged));
            builder.AddAttribute(14, "ValueExpression", valueExpression);
            builder.CloseComponent();

            builder.OpenComponent<ValidationMessage<string>>(15);
            builder.AddAttribute(16, "For", valueExpression);
            builder.CloseComponent();

            builder.CloseElement();
            builder.CloseRegion();
        }

        private void BuildRoleField(RenderTreeBuilder builder)
        {
            // One expression is built once and used both as the select's ValueExpression and as
            // the ValidationMessage target, so both point to Role.
            Expression<Func<int?>> roleExpression = () => request.Role;

            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "form-group");

            builder.OpenElement(2, "label");
            builder.AddAttribute(3, "class", "font-size-h6 font-weight-bolder text-dark");
            builder.AddMarkupContent(4, RequiredMarker);
            builder.AddContent(5, NameLoc["Role"].Value);
            builder.CloseElement();

            builder.OpenComponent<InputSelect<int?>>(6);
            builder.AddAttribute(7, "class", InputClass);
            builder.AddAttribute(8, "Value", request.Role);
            builder.AddAttribute(9, "ValueChanged", EventCallback.Factory.Create<int?>(this, value => request.Role = value));
            builder.AddAttribute(10, "ValueExpression", roleExpression);
            // The options are supplied as a render fragment, so they are drawn inside the select
            // component.
            builder.AddAttribute(11, "ChildContent", (RenderFragment)BuildRoleOptions);
            builder.CloseComponent();

            builder.OpenComponent<ValidationMessage<int?>>(12);
            builder.AddAttribute(13, "For", roleExpression);
            builder.CloseComponent();

            builder.CloseElement();
        }

        private void BuildRoleOptions(RenderTreeBuilder builder)
        {
            // The blank first option gives the select something to show while Role is still null,
            // as on a new speaker.
            builder.AddMarkupContent(0, "<option></option>");
            for (int i = 0; i < RoleTitles.Length; i++)
            {
                // Every option uses sequence 1 inside the loop; this is fine because the list
                // length never changes between renders.
                builder.AddMarkupContent(1, $"<option value=\"{i + 1}\"> {RoleTitles[i]} </option>");
            }
        }

        /// <summary>
        /// Runs the page's TelInput script after every render, not just the first. Any JS error is
        /// swallowed, so a missing script does not break the page.
        /// </summary>
        protected override async Task OnAfterRenderAsync(bool firstRender)
        {
            try
            {
                await JS.InvokeVoidAsync("TelInput");
            }
            catch { }
            ;

        }
        protected override async Task OnParametersSetAsync()
        {
            // Edit mode. A fresh mapper is built on each parameter set, and the request is cleared
            // first so a failed fetch leaves an empty form instead of the previous speaker.
            if (Id.HasValue)
            {

                var mapperConfig = new MapperConfiguration(c => c.AddProfile<SpeakerProfile>());
                IMapper _mapper = mapperConfig.CreateMapper();
                request = new SpeakerRequest();
                var response = await _speakerManager.GetByIdAsync((int)Id);
                if (response.Succeeded)
                {
                    request = _mapper.Map<SpeakerResponse, SpeakerRequest>(response.Data);
                    // The role and mobile are set after mapping. Role comes from SpeakerRoleId,
                    // and a "+" is put in front of the stored mobile so it matches the "+..." form
                    // that SubmitForm produces.
                    request.Role = response.Data.SpeakerRoleId;
                    request.Mobile = "+" + response.Data.Mobile;
                }
                else
                {
                    // The form is still rendered with the empty model; only the alert reports the
                    // load failure.
                    requestStatus = 2;
                    requestFailedError = response.Title;
                }

            }
            else
            {
                // This is the same guard on route change: a leftover edit model is replaced, and
                // the mobile is primed with the Iranian prefix either way.
                if (request.Id != 0)
                {
                    request = new SpeakerRequest();
                    request.Mobile = "+98 ";
                    // A re-render is requested because the model object was swapped during a
                    // parameter update on the same component instance.
                    StateHasChanged();
                }
                else
                    request.Mobile = "+98 ";
            }
        }
        /// <summary>
        /// Covers the case where a model loaded in edit mode is still in place after moving to the
        /// create route. Unlike the reset in OnParametersSetAsync, this one does not add the mobile
        /// prefix.
        /// </summary>
        protected override void OnAfterRender(bool firstRender)
        {
            if (!Id.HasValue && request.Id != 0)
            {
                request = new SpeakerRequest();

                StateHasChanged();
            }
        }
        private async Task SubmitForm()
        {
            requesting = true;
            // Converts Persian digits to ASCII digits and then strips spaces. For example, "۰۹۱۲
            // ۳۴۵ ۶۷۸۹" becomes "09123456789".
            request.Mobile = request.Mobile.Replace("۰", "0").Replace("۱", "1").Replace("۲", "2").Replace("۳", "3").Replace("۴", "4").Replace("۵", "5").Replace("۶", "6").Replace("۷", "7").Replace("۸", "8").Replace("۹", "9");
            request.Mobile = request.Mobile.Replace(" ", "");
            // A local number is rewritten into international form. "09123456789" loses its "09" to
            // give "123456789", and "+989" is put in front, giving "+989123456789".
            if (request.Mobile.StartsWith("09"))
            {
                request.Mobile = request.Mobile.Substring(2);
                request.Mobile = "+989" + request.Mobile;
            }
            // Covers a local number typed after the primed "+98 ". With spaces removed, "+98
            // 0912..." becomes "+980912...", and the redundant 0 is dropped to give "+98912...".
            if (request.Mobile.StartsWith("+9809"))
            {

                request.Mobile = request.Mobile.Replace("+9809", "+989");
            }

            // In edit mode the route Id overrides whatever Id the model holds, so the edit always
            // targets the speaker in the URL.
            if (Id.HasValue)
            {
                request.Id = (int)Id;
                var response = await _speakerManager.EditAsync(request);

                if (response.Succeeded)
                {
                    requesting = false;
                    requestStatus = 1;
                    // On success the page leaves for the speaker list, so status 1 is never seen
                    // on this form.
                    _navigationManager.NavigateTo("/speakers/");
                }
                else
                {
                    requesting = false;
                    requestStatus = 2;
                    requestFailedError = response.Title;
                }
            }
            else
            {
                // Create mode sends the model as it stands, including an Id of 0 for a new model.
                var response = await _speakerManager.AddAsync(request);
                if (response.Succeeded)
                {
                    requesting = false;
                    requestStatus = 1;
                    _navigationManager.NavigateTo("/speakers/");
                }
                else
                {
                    requesting = false;
                    requestStatus = 2;
                    // The form keeps the user's input and shows the server's title in the alert,
                    // so the user can correct it and resubmit.
                    requestFailedError = response.Title;
                }
            }

        }
    }
}

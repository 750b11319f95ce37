/*
 * Renders an admin form for creating or editing a bootcamp registration, built with
 * RenderTreeBuilder calls instead of Razor markup. When the route carries an Id, the record is
 * fetched through the registration manager, mapped with AutoMapper into the request model, and
 * bound to an EditForm. Without an Id, an empty model is used, and it is reset if an earlier edit
 * left its Id behind. Each field is drawn by RenderFormGroup around a small input fragment that
 * writes back into the shared _request model. On a valid submit the model goes to EditAsync or
 * AddAsync. Success navigates to the list, and failure shows the response Title in an alert.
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
using Shared.Resources;
using System;
using System.Linq.Expressions;
using System.Net.Http;
using System.Security.Claims;
using System.Threading.Tasks;

namespace Presentation.Client.Pages.Admin.BootcampRegistration
{
    /// <summary>
    /// No policy or role is named, so any authenticated user passes this check. The same component
    /// serves both routes, and the edit route supplies an integer Id.
    /// </summary>
    [Authorize]
    [Route("/bootcampRegistration/create")]
    [Route("/bootcampRegistration/edit/{Id:int}")]
    public class AddEdit : ComponentBase
    {

        #region injection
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
        [Inject] private IStringLocalizer<global::Shared.Resources.Exhibition.BoothResource> BoothLoc { get; set; }
        [Inject] private IStringLocalizer<DisplayNameResource> NameLoc { get; set; }
        [Inject] private IStringLocalizer<CMSResource> CMSLoc { get; set; }
        [Inject] private IJSRuntime JS { get; set; }
        #endregion


        #region param

        /// <summary>
        /// Filled from the {Id:int} route segment. It stays null on the create route, and that null
        /// is what every create/edit branch below tests.
        /// </summary>
        [Parameter]
        public int? Id { get; set; }

        #endregion


        #region field
        // حالت های درخواست
        private bool requesting;
        private int requestStatus = 0; // 0: no process, 1: success , 2: fail
        private string? requestFailedError;

        string uploadLink = "";

        // مدل اصلی
        global::Shared.Responses.Exhibition.BootcampRegistration.BootcampRegistrationRequest _request = new();


        // تنظیمات صفحه 
        private IMapper _mapper;

        private const string FormControlClass = "form-control form-control-solid h-auto py-7 px-6 rounded-lg form-control-bl";
        private const string LabelClass = "font-size-h6 font-weight-bolder text-dark";
        private const string RequiredMark = "<span class=\"text-danger\">*</span> ";

        #endregion


        #region overrides

        protected override async Task OnParametersSetAsync()
        {
            if (Id.HasValue)
            {
                // The mapper is built on every parameter set that has an Id, and only there.
                // _mapper is used only inside this branch, so it stays null on the create route.
                var config = new MapperConfiguration(c =>
                {
                    c.AddProfile<Presentation.Client.Infrastructure.Mappings.BootcampRegistrationProfile>();
                });

                _mapper = config.CreateMapper();

                // This runs each time parameters are set, so returning to an edit route with a
                // different Id refetches and replaces the model.
                var request = await _bootcampRegistrationManager.GetByIdAsync(Id.Value);
                if (request.Succeeded)
                {
                    // Only a successful fetch replaces the model; on failure the form is cleared
                    // and the server's Title is shown above it.
                    _request = _mapper.Map<global::Shared.Requests.Exhibition.BootcampRegistration.BootcampRegistrationResponse, global::Shared.Responses.Exhibition.BootcampRegistration.BootcampRegistrationRequest>(request.Data);
                }
                else
                {
                    _request = new();
                    requestStatus = 2;
                    requestFailedError = request.Title;
                }
                   
            }
            else if (_request.Id != 0)
            {
                _request = new();
                StateHasChanged();
            }
        }

      
        /// <summary>
        /// This repeats the reset after rendering for the case where the model still carries an Id
        /// on the create route. StateHasChanged triggers another render and another call here. By
        /// then _request.Id is 0, so the condition is false and the cycle stops after one extra
        /// pass.
        /// </summary>
        protected override void OnAfterRender(bool firstRender)
        {
            if (!Id.HasValue && _request.Id != 0)
            {
                _request = new();
                StateHasChanged();
            }
        }

        /// <summary>
        /// Sequence numbers are fixed literals so that Blazor's diff can match elements between
        /// renders. The alert keeps 0–2 whether or not it is emitted, and the card starts at 3.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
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
            // The header text is chosen by the Id. For example, /bootcampRegistration/edit/5 shows
            // the "EditTitle" text, and /bootcampRegistration/create shows "CreateTitle".
            builder.AddContent(7, Id.HasValue ? CMSLoc["EditTitle"].Value : CMSLoc["CreateTitle"].Value);
            builder.CloseElement();

            builder.OpenElement(8, "div");
            builder.AddAttribute(9, "class", "card-body");
            builder.OpenComponent<EditForm>(10);
            builder.AddAttribute(11, "Model", _request);
            // EditForm calls SubmitForm only after the DataAnnotationsValidator added in
            // RenderFormContent finds no errors.
            builder.AddAttribute(12, "OnValidSubmit", EventCallback.Factory.Create<EditContext>(this, SubmitForm));
            // The EditContext argument is ignored, and the method group RenderFormContent is
            // returned as the child fragment. Validation messages still find the context because
            // EditForm cascades it.
            builder.AddAttribute(13, "ChildContent", (RenderFragment<EditContext>)(context => RenderFormContent));
            builder.CloseComponent();
            builder.CloseElement();

            builder.CloseElement();
        }

        #endregion


        #region render

        /// <summary>
        /// Each field group gets its own outer sequence, 1 through 10, and the submit button
        /// continues at 11. The group's inner numbers can restart at 0 because RenderFormGroup
        /// wraps them in a region.
        /// </summary>
        private void RenderFormContent(RenderTreeBuilder builder)
        {
            builder.OpenComponent<DataAnnotationsValidator>(0);
            builder.CloseComponent();

            // The option values arrive as strings and are parsed into the type of _request.Type.
            // The empty first option gives no value, so RequiredMark is only the visible marker,
            // and validation of the blank choice rests on the model's annotations.
            RenderFormGroup(builder, 1, "form-group", "Type", RequiredMark,
                SelectInput(_request.Type, value => _request.Type = value, () => _request.Type,
                    "<option></option><option value=\"1\">رقابت ها </option><option value=\"2\">بوتکمپ ها </option>"),
                () => _request.Type);

            // Background and Icon use the upload component with ids that match their label keys.
            // That component only gets a ValueChanged callback, with no ValueExpression.
            RenderFormGroup(builder, 2, "form-group  fv-plugins-icon-container", "Background", RequiredMark,
                FileUpload("Background", _request.Background, value => _request.Background = value),
                () => _request.Background);

            RenderFormGroup(builder, 3, "form-group  fv-plugins-icon-container", "Icon", RequiredMark,
                FileUpload("Icon", _request.Icon, value => _request.Icon = value),
                () => _request.Icon);

            // The extra space after RequiredMark only widens the gap before the Title label text.
            RenderFormGroup(builder, 4, "form-group", "Title", RequiredMark + " ",
                TextInput(_request.Title, value => _request.Title = value, () => _request.Title),
                () => _request.Title);

            // A null requiredMark makes RenderFormGroup skip the asterisk markup entirely, so Link
            // and the numeric ids below are shown as optional.
            RenderFormGroup(builder, 5, "form-group", "Link", null,
                TextInput(_request.Link, value => _request.Link = value, () => _request.Link),
                () => _request.Link);

            RenderFormGroup(builder, 6, "form-group", "ParentId", null,
                NumberInput(_request.ParentId, value => _request.ParentId = value, () => _request.ParentId),
                () => _request.ParentId);

            // InputSelect parses the option strings "true" and "false" into the CanRegisterAgain
            // value when the user makes a selection.
            RenderFormGroup(builder, 7, "form-group", "CanRegisterAgain", RequiredMark,
                SelectInput(_request.CanRegisterAgain, value => _request.CanRegisterAgain = value, () => _request.CanRegisterAgain,
                    "<option></option><option value=\"true\">بله </option><option value=\"false\">خیر </option>"),
                () => _request.CanRegisterAgain);

            RenderFormGroup(builder, 8, "form-group", "RegistrationFormId", null,
                NumberInput(_request.RegistrationFormId, value => _request.RegistrationFormId = value, () => _request.RegistrationFormId),
                () => _request.RegistrationFormId);

            RenderFormGroup(builder, 9, "form-group", "MembersCountInputId", null,
                NumberInput(_request.MembersCountInputId, value => _request.MembersCountInputId = value, () => _request.MembersCountInputId),
                () => _request.MembersCountInputId);

            RenderFormGroup(builder, 10, "form-group", "RegistrationMembersFormId", null,
                NumberInput(_request.RegistrationMembersFormId, value => _request.RegistrationMembersFormId = value, () => _request.RegistrationMembersFormId),
                () => _request.RegistrationMembersFormId);

            builder.OpenElement(11, "div");
            builder.AddAttribute(12, "class", "form-group");
            builder.OpenElement(13, "button");
            // While a submit is in flight, requesting adds the "btn-pulse" class. Otherwise null
            // is concatenated, which leaves only a trailing space after the base classes.
            builder.AddAttribute(14, "class", "btn btn-hero-success " + (requesting ? "btn-pulse" : null));
            builder.AddAttribute(15, "type", "submit");
            builder.AddContent(16, CMSLoc["Send"].Value);
            builder.CloseElement();
            builder.CloseElement();
        }

        /// <summary>
        /// OpenRegion gives this group its own sequence-number scope, so the fixed 0–8 numbers
        /// inside do not collide between the ten calls. Each group renders the label, then the
        /// input fragment, then a ValidationMessage bound through validationFor to the same model
        /// property.
        /// </summary>
        private void RenderFormGroup<TField>(RenderTreeBuilder builder, int sequence, string cssClass, string labelKey, string? requiredMark, RenderFragment input, Expression<Func<TField>> validationFor)
        {
            builder.OpenRegion(sequence);
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", cssClass);

            builder.OpenElement(2, "label");
            builder.AddAttribute(3, "class", LabelClass);
            if (requiredMark != null)
            {
                // AddMarkupContent inserts RequiredMark as raw HTML, so its span is rendered as an
                // element rather than shown as text.
                builder.AddMarkupContent(4, requiredMark);
            }
            // The label text is looked up in NameLoc, using the field's own name as the key.
            builder.AddContent(5, NameLoc[labelKey].Value);
            builder.CloseElement();

            builder.AddContent(6, input);

            builder.OpenComponent<ValidationMessage<TField>>(7);
            builder.AddAttribute(8, "For", validationFor);
            builder.CloseComponent();

            builder.CloseElement();
            builder.CloseRegion();
        }

        /// <summary>
        /// The options string is injected as raw markup inside the select, so the option values
        /// must be parseable into TValue by InputSelect. ValueExpression is what lets the component
        /// find this field in the EditContext for validation.
        /// </summary>
        private RenderFragment SelectInput<TValue>(TValue value, Action<TValue> setValue, Expression<Func<TValue>> valueExpression, string options) => builder =>
        {
            builder.OpenComponent<InputSelect<TValue>>(0);
            builder.AddAttribute(1, "class", FormControlClass);
            builder.AddAttribute(2, "Value", value);
            builder.AddAttribute(3, "ValueChanged", EventCallback.Factory.Create<TValue>(this, setValue));
            builder.AddAttribute(4, "ValueExpression", valueExpression);
            builder.AddAttribute(5, "ChildContent", (RenderFragment)(optionsBuilder => optionsBuilder.AddMarkupContent(0, options)));
            builder.CloseComponent();
        };

        /// <summary>
        /// This passes only Value and ValueChanged, plus a fixed ".png,.jpg" extension list. The
        /// chosen value is written straight into the model property through setValue.
        /// </summary>
        private RenderFragment FileUpload(string id, string value, Action<string> setValue) => builder =>
        {
            builder.OpenComponent<InputFileUpload>(0);
            builder.AddAttribute(1, "ID", id);
            builder.AddAttribute(2, "PermittedExtensions", ".png,.jpg");
            builder.AddAttribute(3, "Value", value);
            builder.AddAttribute(4, "ValueChanged", EventCallback.Factory.Create<string>(this, setValue));
            builder.CloseComponent();
        };

        private RenderFragment TextInput(string value, Action<string> setValue, Expression<Func<string>> valueExpression) => builder =>
        {
            builder.OpenComponent<InputText>(0);
            builder.AddAttribute(1, "class", FormControlClass);
            builder.AddAttribute(2, "type", "text");
            builder.AddAttribute(3, "autocomplete", "off");
            builder.AddAttribute(4, "Value", value);
            builder.AddAttribute(5, "ValueChanged", EventCallback.Factory.Create<string>(this, setValue));
            builder.AddAttribute(6, "ValueExpression", valueExpression);
            builder.CloseComponent();
        };

        /// <summary>
        /// InputNumber&lt;int?&gt; turns an empty box into null and a numeric entry into its
        /// integer. For example, typing 12 into ParentId sets _request.ParentId to 12.
        /// </summary>
        private RenderFragment NumberInput(int? value, Action<int?> setValue, Expression<Func<int?>> valueExpression) => builder =>
        {
            builder.OpenComponent<InputNumber<int?>>(0);
            builder.AddAttribute(1, "class", FormControlClass);
            builder.AddAttribute(2, "type", "text");
            builder.AddAttribute(3, "autocomplete", "off");
            builder.AddAttribute(4, "Value", value);
            builder.AddAttribute(5, "ValueChanged", EventCallback.Factory.Create<int?>(this, setValue));
            builder.AddAttribute(6, "ValueExpression", valueExpression);
            builder.CloseComponent();
        };

        #endregion


        #region method

        /// <summary>
        /// The create/edit choice is made by the route Id, not by the model's Id. requesting is set
        /// before the await so the button pulses during the call, and both outcome branches clear
        /// it.
        /// </summary>
        private async Task SubmitForm()
        {
            requesting = true;
            if (Id.HasValue) //Edit
            {
                // The route Id is copied into the model before sending, so the edit targets the
                // record named in the URL. That holds even if fetching it earlier failed and
                // cleared the model.
                _request.Id = Id.Value;
                var response = await _bootcampRegistrationManager.EditAsync(_request);
                if (response.Succeeded)
                {
                    requesting = false;
                    requestStatus = 1;
                    // forceLoad false keeps this a client-side navigation, and replace false adds
                    // a history entry, so the back button returns to the form.
                    _navigationManager.NavigateTo($"/bootcampRegistrations/", false, false);
                }
                else
                {
                    requesting = false;
                    requestStatus = 2;
                    // Setting requestStatus to 2 makes BuildRenderTree show this Title in the
                    // danger alert above the card on the next render.
                    requestFailedError = response.Title;
                }
            }
            else //Create
            {
                // The create path sends the model with whatever Id it holds. The resets in
                // OnParametersSetAsync and OnAfterRender keep that Id at 0 on the create route.
                var response = await _bootcampRegistrationManager.AddAsync(_request);
                if (response.Succeeded)
                {
                    requesting = false;
                    requestStatus = 1;
                    _navigationManager.NavigateTo($"/bootcampRegistrations/", false, false);
                }
                else
                {
                    requesting = false;
                    requestStatus = 2;
                    requestFailedError = response.Title;
                }
            }
        }

        #endregion

    }
}

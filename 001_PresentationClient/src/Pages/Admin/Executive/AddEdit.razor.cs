/*
 * Renders and submits a form that creates or edits an executive record, choosing the mode from
 * whether the optional Id route parameter is present. In edit mode, OnParametersSetAsync loads the
 * record by id through the executive manager and maps it into an ExecutiveRequest using an
 * AutoMapper profile. In create mode, both lifecycle methods replace a request that still carries
 * a nonzero Id with an empty one. The hand-built render tree binds a logo upload and three text
 * inputs to that one shared request object, with data-annotation validation and a message under
 * each field. A valid submit calls EditAsync or AddAsync, then either navigates to the executives
 * list or keeps the result title for an error alert above the card.
 */
using System;
using System.Linq.Expressions;
using System.Net.Http;
using System.Threading.Tasks;
using AutoMapper;
using Blazored.LocalStorage;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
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
using Presentation.Client.Infrastructure.Mappings;
using Shared.Requests.Exhibition.Executive;
using Shared.Resources;
using Shared.Resources.Exhibition;

namespace Presentation.Client.Pages.Admin.Executive;

[Route("/executive/create")]
[Route("/executive/edit/{Id:int}")]
[Authorize]
public class AddEdit : ComponentBase
{
    #region Parameters

    /// <summary>
    /// Set when the edit route matches and null for /executive/create; every branch below uses it
    /// to choose between edit and create.
    /// </summary>
    [Parameter] public int? Id { get; set; }

    #endregion Parameters

    #region Fields

    /// <summary>
    /// True while SubmitForm awaits the manager, which adds the btn-pulse class to the submit
    /// button.
    /// </summary>
    private bool requesting;
    /// <summary>
    /// Holds 0 before any submit, 1 after a successful save and 2 after a failed one; only the
    /// value 2 changes the output, by rendering the error alert.
    /// </summary>
    private int requestStatus;
    /// <summary>
    /// Title of the last failed result, shown in the alert while requestStatus is 2.
    /// </summary>
    private string requestFailedError;
    /// <summary>
    /// Created only on the edit path in OnParametersSetAsync, so it stays null in create mode.
    /// </summary>
    private IMapper _mapper;

    #endregion Fields

    #region Inject Services

    [Inject] private IExecutiveManager _executiveManager { get; set; }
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
    #endregion Inject Services

    #region Properties

    /// <summary>
    /// Single model shared by EditForm, every input binding and SubmitForm; assigning a new
    /// instance changes what the whole form shows and validates.
    /// </summary>
    private ExecutiveRequest request = new();
    private string uploadLink = "";

    #endregion Properties

    #region Methods

    /// <summary>
    /// Each numeric argument is a sequence number that Blazor uses to match frames between renders,
    /// so each number must stay tied to one source position and must not be reused or reordered
    /// when markup is added.
    /// </summary>
    protected override void BuildRenderTree(RenderTreeBuilder __builder)
    {
        // The alert is drawn outside and above the card, and only after a failed submit.
        if (requestStatus == 2)
        {
            __builder.OpenElement(0, "div");
            __builder.AddAttribute(1, "class", "alert alert-danger");
            __builder.AddContent(2, requestFailedError);
            __builder.CloseElement();
        }

        __builder.OpenElement(3, "div");
        __builder.AddAttribute(4, "class", "card card-xl-stretch mb-xl-8");

        __builder.OpenElement(5, "div");
        __builder.AddAttribute(6, "class", "card-header ");
        // The header text switches between the create and edit titles based on the route
        // parameter.
        if (Id is null)
        {
            __builder.AddContent(7, (string)CMSLoc["CreateTitle"]);
        }
        else
        {
            __builder.AddContent(8, (string)CMSLoc["EditTitle"]);
        }
        __builder.CloseElement();

        __builder.OpenElement(10, "div");
        __builder.AddAttribute(11, "class", "card-body");

        // EditForm calls SubmitForm only when validation passes, and Model is the request instance
        // current at render time, so replacing request in the lifecycle methods rebinds the form.
        __builder.OpenComponent<EditForm>(12);
        __builder.AddAttribute(13, "Model", request);
        __builder.AddAttribute(14, "OnValidSubmit", EventCallback.Factory.Create<EditContext>(this, SubmitForm));
        // The child content is a template over the form's EditContext that reads the request
        // fields again on every render.
        __builder.AddAttribute(15, "ChildContent", (RenderFragment<EditContext>)(context => formBuilder =>
        {
            // Without this validator, the annotations on ExecutiveRequest are never checked,
            // OnValidSubmit fires unconditionally, and the ValidationMessage components stay
            // empty.
            formBuilder.OpenComponent<DataAnnotationsValidator>(16);
            formBuilder.CloseComponent();

            formBuilder.OpenElement(18, "div");
            formBuilder.AddAttribute(19, "class", "form-group  fv-plugins-icon-container");
            formBuilder.OpenElement(20, "label");
            formBuilder.AddAttribute(21, "class", "font-size-h6 font-weight-bolder text-dark");
            formBuilder.AddMarkupContent(22, "<span class=\"text-danger\">*</span> ");
            formBuilder.AddContent(23, (string)BoothLoc["Logo"]);
            formBuilder.CloseElement();
            formBuilder.AddMarkupContent(25, "<div class=\"alert alert-info\">\r\n\t\t\t\t\tلطفا تصویری مربعی و با حاشیه سفید بارگذاری نمایید\r\n\t\t\t\t</div>\r\n\t\t\t\t");
            // The upload control is limited to .png and .jpg, and its ValueChanged callback writes
            // the returned string into request.Logo, which the message below reports on.
            formBuilder.OpenComponent<InputFileUpload>(26);
            formBuilder.AddAttribute(27, "ID", "EventBg");
            formBuilder.AddAttribute(28, "PermittedExtensions", ".png,.jpg");
            formBuilder.AddAttribute(29, "Value", request.Logo);
            formBuilder.AddAttribute(30, "ValueChanged", EventCallback.Factory.Create<string>(this, (string value) => request.Logo = value));
            formBuilder.CloseComponent();
            formBuilder.OpenComponent<ValidationMessage<string>>(32);
            formBuilder.AddAttribute(33, "For", (Expression<Func<string>>)(() => request.Logo));
            formBuilder.CloseComponent();
            formBuilder.CloseElement();

            formBuilder.OpenElement(35, "div");
            formBuilder.AddAttribute(36, "class", "form-group");
            formBuilder.OpenElement(37, "label");
            formBuilder.AddAttribute(38, "class", "font-size-h6 font-weight-bolder text-dark");
            formBuilder.AddMarkupContent(39, "<span class=\"text-danger\">*</span>  ");
            formBuilder.AddContent(40, (string)NameLoc["Name_Fa"]);
            formBuilder.CloseElement();
            // InputText needs Value, ValueChanged and ValueExpression together; the expression
            // identifies the field to EditContext so validation state and messages attach to
            // Name_Fa.
            formBuilder.OpenComponent<InputText>(42);
            formBuilder.AddAttribute(43, "class", "form-control form-control-solid h-auto py-7 px-6 rounded-lg form-control-bl");
            formBuilder.AddAttribute(44, "type", "text");
            formBuilder.AddAttribute(45, "autocomplete", "off");
            formBuilder.AddAttribute(46, "Value", request.Name_Fa);
            formBuilder.AddAttribute(47, "ValueChanged", EventCallback.Factory.Create<string>(this, (string value) => request.Name_Fa = value));
            formBuilder.AddAttribute(48, "ValueExpression", (Expression<Func<string>>)(() => request.Name_Fa));
            formBuilder.CloseComponent();
            formBuilder.OpenComponent<ValidationMessage<string>>(50);
            formBuilder.AddAttribute(51, "For", (Expression<Func<string>>)(() => request.Name_Fa));
            formBuilder.CloseComponent();
            formBuilder.CloseElement();

            formBuilder.OpenElement(53, "div");
            formBuilder.AddAttribute(54, "class", "form-group");
            formBuilder.OpenElement(55, "label");
            formBuilder.AddAttribute(56, "class", "font-size-h6 font-weight-bolder text-dark");
            formBuilder.AddMarkupContent(57, "<span class=\"text-danger\">*</span>  ");
            formBuilder.AddContent(58, (string)NameLoc["Name_En"]);
            formBuilder.CloseElement();
            formBuilder.OpenComponent<InputText>(60);
            formBuilder.AddAttribute(61, "class", "form-control form-control-solid h-auto py-7 px-6 rounded-lg form-control-bl");
            formBuilder.AddAttribute(62, "type", "text");
            formBuilder.AddAttribute(63, "autocomplete", "off");
            formBuilder.AddAttribute(64, "Value", request.Name_En);
            formBuilder.AddAttribute(65, "ValueChanged", EventCallback.Factory.Create<string>(this, (string value) => request.Name_En = value));
            formBuilder.AddAttribute(66, "ValueExpression", (Expression<Func<string>>)(() => request.Name_En));
            formBuilder.CloseComponent();
            formBuilder.OpenComponent<ValidationMessage<string>>(68);
            formBuilder.AddAttribute(69, "For", (Expression<Func<string>>)(() => request.Name_En));
            formBuilder.CloseComponent();
            formBuilder.CloseElement();

            // Unlike the logo and the two name fields, this label gets no red asterisk.
            formBuilder.OpenElement(71, "div");
            formBuilder.AddAttribute(72, "class", "form-group");
            formBuilder.OpenElement(73, "label");
            formBuilder.AddAttribute(74, "class", "font-size-h6 font-weight-bolder text-dark");
            formBuilder.AddContent(75, (string)NameLoc["WebAddress"]);
            formBuilder.CloseElement();
            formBuilder.OpenComponent<InputText>(77);
            formBuilder.AddAttribute(78, "class", "form-control form-control-solid h-auto py-7 px-6 rounded-lg form-control-bl");
            formBuilder.AddAttribute(79, "type", "text");
            formBuilder.AddAttribute(80, "autocomplete", "off");
            formBuilder.AddAttribute(81, "Value", request.WebAddress);
            formBuilder.AddAttribute(82, "ValueChanged", EventCallback.Factory.Create<string>(this, (string value) => request.WebAddress = value));
            formBuilder.AddAttribute(83, "ValueExpression", (Expression<Func<string>>)(() => request.WebAddress));
            formBuilder.CloseComponent();
            formBuilder.OpenComponent<ValidationMessage<string>>(85);
            formBuilder.AddAttribute(86, "For", (Expression<Func<string>>)(() => request.WebAddress));
            formBuilder.CloseComponent();
            formBuilder.CloseElement();

            formBuilder.OpenElement(88, "div");
            formBuilder.AddAttribute(89, "class", "form-group");
            formBuilder.OpenElement(90, "button");
            // When requesting is false, concatenating null leaves the class string as "btn
            // btn-hero-success " with a trailing space.
            formBuilder.AddAttribute(91, "class", "btn btn-hero-success " + (requesting ? "btn-pulse" : null));
            formBuilder.AddAttribute(92, "type", "submit");
            formBuilder.AddContent(93, (string)CMSLoc["Send"]);
            formBuilder.CloseElement();
            formBuilder.CloseElement();
        }));
        __builder.CloseComponent();

        __builder.CloseElement();
        __builder.CloseElement();
    }

    /// <summary>
    /// Runs on first load and again whenever parameters change, which includes moving between the
    /// create and edit routes while the same component instance is kept.
    /// </summary>
    protected override async Task OnParametersSetAsync()
    {

        if (Id.HasValue)
        {
            // The mapper configuration is rebuilt on every edit-mode parameter set.
            _mapper = new MapperConfiguration(c => { c.AddProfile<ExecutiveProfile>(); }).CreateMapper();

            // Clearing before the await keeps the previous record from staying in the form while
            // the fetch runs; if the fetch does not succeed, the form stays empty and no alert is
            // shown.
            request = new ExecutiveRequest();
            var getExecutiveResult = await _executiveManager.GetByIdAsync(Id.Value);
            if (getExecutiveResult.Succeeded)
            {
                // The result Data is converted to the form model through ExecutiveProfile.
                request = _mapper.Map<ExecutiveRequest>(getExecutiveResult.Data);
            }

        }
        else
        {
            // In create mode, a nonzero Id means request still holds a record loaded by an earlier
            // edit route, so it is swapped for an empty one and a render is requested.
            if (request.Id != 0)
            {
                request = new ExecutiveRequest();
                StateHasChanged();
            }
        }
    }

    /// <summary>
    /// Repeats the create-mode reset after each render; the StateHasChanged call causes one more
    /// render, after which request.Id is 0 and the check stops the cycle.
    /// </summary>
    protected override void OnAfterRender(bool firstRender)
    {
        if (!Id.HasValue)
        {
            if (request.Id != 0)
            {
                request = new ExecutiveRequest();
                StateHasChanged();
            }
        }
    }

    /// <summary>
    /// Because the EventCallback was created with this component as receiver, the component
    /// re-renders after this handler completes, which is what shows the alert or the cleared pulse
    /// state.
    /// </summary>
    private async Task SubmitForm()
    {
        requesting = true;
        if (Id.HasValue)
        {
            // Copies the route Id into the model so the edit targets the record named in the URL,
            // whatever Id the mapped data carried.
            request.Id = Id.Value;

            var editResult = await _executiveManager.EditAsync(request);
            if (editResult.Succeeded)
            {
                requesting = false;
                requestStatus = 1;
                // Client-side navigation to the list, without a full page reload and without
                // replacing the history entry.
                _navigationManager.NavigateTo("/executives/", forceLoad: false, replace: false);
            }
            else
            {
                requesting = false;
                requestStatus = 2;
                // The failed result's Title becomes the alert text on the next render.
                requestFailedError = editResult.Title;
            }
        }
        else
        {
            // The create path sends the request as bound, with its Id left at the value it holds
            // in create mode, normally 0 after the resets above.
            var saveResult = await _executiveManager.AddAsync(request);
            if (saveResult.Succeeded)
            {
                requesting = false;
                requestStatus = 1;
                _navigationManager.NavigateTo("/executives/", forceLoad: false, replace: false);
            }
            else
            {
                requesting = false;
                requestStatus = 2;
                requestFailedError = saveResult.Title;
            }
        }
    }
    #endregion Methods
}

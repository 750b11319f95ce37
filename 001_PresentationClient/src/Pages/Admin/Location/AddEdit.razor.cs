/*
 * Renders an admin form that either creates a location or, when the route carries an Id, edits an
 * existing one. OnParametersSetAsync loads the location through the location manager and maps it
 * into the LocationRequest held in the request field. The EditForm binds that same request to the
 * image upload and both name inputs. On a valid submit, SubmitForm sends the request to AddAsync
 * or EditAsync. On success it navigates to the locations list; on failure it stores the server's
 * Title for the error alert. The requesting and requestStatus fields carry progress from the
 * submit handler to the render methods.
 */
using System.Linq.Expressions;
using AutoMapper;
using Blazored.LocalStorage;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.Extensions.Localization;
using Microsoft.JSInterop;
using Newtonsoft.Json;
using Presentation.Client.Components.FormInputs;
using Presentation.Client.Infrastructure.Authentication;
using Presentation.Client.Infrastructure.Mappings;
using Presentation.Client.Infrastructure.Managers.BootcampRegistration;
using Presentation.Client.Infrastructure.Managers.Booth;
using Presentation.Client.Infrastructure.Managers.Form;
using Presentation.Client.Infrastructure.Managers.Identity.Account;
using Presentation.Client.Infrastructure.Managers.Identity.Authentication;
using Presentation.Client.Infrastructure.Managers.Identity.Roles;
using Presentation.Client.Infrastructure.Managers.Identity.Users;
using Presentation.Client.Infrastructure.Managers.Interceptors;
using Presentation.Client.Infrastructure.Managers.Location;
using Presentation.Client.Infrastructure.Managers.Payment;
using Presentation.Client.Infrastructure.Managers.Preferences;
using Shared.Requests.Exhibition.Location;
using Shared.Resources;
using Shared.Resources.Exhibition;
using Shared.Responses.Exhibition.Location;
using Shared.Wrapper;

namespace Presentation.Client.Pages.Admin.Location;

/// <summary>
/// Both routes map to this component; Id is null on /location/create and set on
/// /location/edit/{Id}, and that null check chooses create or edit in rendering, loading and
/// submitting.
/// </summary>
[Authorize]
[Route("/location/create")]
[Route("/location/edit/{Id:int}")]
public class AddEdit : ComponentBase
{
    #region Inject

    [Inject] private ILocationManager _locationManager { get; set; }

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

    #endregion

    #region Fields

    /// <summary>
    /// The form model bound by EditForm and sent to the manager; it is replaced with a new instance
    /// rather than emptied in place when loading or clearing, so the next render hands EditForm a
    /// new Model.
    /// </summary>
    private LocationRequest request = new();
    private string uploadLink = "";
    private bool requesting = false;
    /// <summary>
    /// 0 before any outcome, 1 after a successful submit, 2 after a failed load or submit; only the
    /// value 2 changes what is rendered.
    /// </summary>
    private int requestStatus = 0;
    /// <summary>
    /// Holds the Title of the last failed result and is shown as the alert text while requestStatus
    /// is 2.
    /// </summary>
    private string requestFailedError = "";

    #endregion

    /// <summary>
    /// Set only on the edit path, in OnParametersSetAsync.
    /// </summary>
    private IMapper _mapper;

    #region Parameters

    /// <summary>
    /// Nullable because the create route has no segment for it, which leaves it null and selects
    /// the create path.
    /// </summary>
    [Parameter] public int? Id { get; set; }

    #endregion

    #region Render

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        // The error alert, from a failed load or submit, stays visible until a later submit
        // succeeds, because only a successful SubmitForm sets requestStatus to 1.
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
        // The two titles use different sequence numbers, 7 and 8, so the diff sees them as
        // distinct frames when the same instance switches between routes.
        if (!Id.HasValue)
        {
            builder.AddContent(7, CMSLoc["CreateTitle"].Value);
        }
        else
        {
            builder.AddContent(8, CMSLoc["EditTitle"].Value);
        }
        builder.CloseElement();
        builder.AddMarkupContent(9, "\r\n\t");
        builder.OpenElement(10, "div");
        builder.AddAttribute(11, "class", "card-body");
        builder.OpenComponent<EditForm>(12);
        builder.AddAttribute(13, "Model", request);
        // EditForm invokes this only after validation passes, so SubmitForm never receives a
        // request that fails its data annotations.
        builder.AddAttribute(14, "OnValidSubmit", EventCallback.Factory.Create<EditContext>(this, SubmitForm));
        // The lambda ignores the EditContext and returns RenderFormContent as the fragment, so the
        // inputs bind directly to the request field rather than to context.Model.
        builder.AddAttribute(15, "ChildContent", (RenderFragment<EditContext>)(context => RenderFormContent));
        builder.CloseComponent();
        builder.CloseElement();
        builder.CloseElement();
    }

    private void RenderFormContent(RenderTreeBuilder builder)
    {
        // Without this validator the ValidationMessage components below would have no messages,
        // and OnValidSubmit would fire with no annotation checks at all.
        builder.OpenComponent<DataAnnotationsValidator>(16);
        builder.CloseComponent();
        builder.AddMarkupContent(17, "\r\n\t\t\t");

        // Image
        builder.OpenElement(18, "div");
        builder.AddAttribute(19, "class", "form-group  fv-plugins-icon-container");
        builder.OpenElement(20, "label");
        builder.AddAttribute(21, "class", "font-size-h6 font-weight-bolder text-dark");
        builder.AddMarkupContent(22, "<span class=\"text-danger\">*</span> ");
        builder.AddContent(23, NameLoc["Image"].Value);
        builder.CloseElement();
        builder.AddMarkupContent(24, "\r\n\t\t\t\t");
        // Fixed hint shown above the uploader; unlike the labels, it is not taken from a
        // localizer.
        builder.AddMarkupContent(25, "<div class=\"alert alert-info\">\r\n\t\t\t\t\tلطفا تصویری مربعی بارگذاری نمایید\r\n\t\t\t\t</div>\r\n\t\t\t\t");
        builder.OpenComponent<InputFileUpload>(26);
        builder.AddAttribute(27, "ID", "EventBg");
        // Limits the picker to PNG and JPG files; the uploader reports its result as a string,
        // which the next attribute writes into request.Image.
        builder.AddAttribute(28, "PermittedExtensions", ".png,.jpg");
        builder.AddAttribute(29, "Value", request.Image);
        builder.AddAttribute(30, "ValueChanged", EventCallback.Factory.Create<string>(this, (string value) => request.Image = value));
        builder.CloseComponent();
        builder.AddMarkupContent(31, "\r\n\t\t\t\t");
        builder.OpenComponent<ValidationMessage<string>>(32);
        // Ties this message to request.Image, so validation errors for the image appear under the
        // uploader.
        builder.AddAttribute(33, "For", (Expression<Func<string>>)(() => request.Image));
        builder.CloseComponent();
        builder.CloseElement();
        builder.AddMarkupContent(34, "\r\n\t\t\t");

        // Persian name
        builder.OpenElement(35, "div");
        builder.AddAttribute(36, "class", "form-group");
        builder.OpenElement(37, "label");
        builder.AddAttribute(38, "class", "font-size-h6 font-weight-bolder text-dark");
        builder.AddMarkupContent(39, "<span class=\"text-danger\">*</span>  ");
        builder.AddContent(40, NameLoc["Name_Fa"].Value);
        builder.CloseElement();
        builder.AddMarkupContent(41, "\r\n\t\t\t\t");
        builder.OpenComponent<InputText>(42);
        builder.AddAttribute(43, "class", "form-control form-control-solid h-auto py-7 px-6 rounded-lg form-control-bl");
        builder.AddAttribute(44, "type", "text");
        builder.AddAttribute(45, "autocomplete", "off");
        builder.AddAttribute(46, "Value", request.Name_Fa);
        builder.AddAttribute(47, "ValueChanged", EventCallback.Factory.Create<string>(this, (string value) => request.Name_Fa = value));
        // InputText uses ValueExpression to locate the field in the EditContext; without it the
        // input throws when rendered.
        builder.AddAttribute(48, "ValueExpression", (Expression<Func<string>>)(() => request.Name_Fa));
        builder.CloseComponent();
        builder.AddMarkupContent(49, "\r\n\t\t\t\t");
        builder.OpenComponent<ValidationMessage<string>>(50);
        builder.AddAttribute(51, "For", (Expression<Func<string>>)(() => request.Name_Fa));
        builder.CloseComponent();
        builder.CloseElement();
        builder.AddMarkupContent(52, "\r\n\t\t\t");

        // English name
        builder.OpenElement(53, "div");
        builder.AddAttribute(54, "class", "form-group");
        builder.OpenElement(55, "label");
        builder.AddAttribute(56, "class", "font-size-h6 font-weight-bolder text-dark");
        builder.AddMarkupContent(57, "<span class=\"text-danger\">*</span>  ");
        builder.AddContent(58, NameLoc["Name_En"].Value);
        builder.CloseElement();
        builder.AddMarkupContent(59, "\r\n\t\t\t\t");
        builder.OpenComponent<InputText>(60);
        builder.AddAttribute(61, "class", "form-control form-control-solid h-auto py-7 px-6 rounded-lg form-control-bl");
        builder.AddAttribute(62, "type", "text");
        builder.AddAttribute(63, "autocomplete", "off");
        builder.AddAttribute(64, "Value", request.Name_En);
        builder.AddAttribute(65, "ValueChanged", EventCallback.Factory.Create<string>(this, (string value) => request.Name_En = value));
        builder.AddAttribute(66, "ValueExpression", (Expression<Func<string>>)(() => request.Name_En));
        builder.CloseComponent();
        builder.AddMarkupContent(67, "\r\n\t\t\t\t");
        builder.OpenComponent<ValidationMessage<string>>(68);
        builder.AddAttribute(69, "For", (Expression<Func<string>>)(() => request.Name_En));
        builder.CloseComponent();
        builder.CloseElement();
        builder.AddMarkupContent(70, "\r\n\t\t\t\r\n\t\t\t");

        // Submit
        builder.OpenElement(71, "div");
        builder.AddAttribute(72, "class", "form-group");
        builder.OpenElement(73, "button");
        // While a submit is in flight the button gets btn-pulse; otherwise null adds nothing,
        // which leaves "btn btn-hero-success " with a trailing space.
        builder.AddAttribute(74, "class", "btn btn-hero-success " + (requesting ? "btn-pulse" : null));
        builder.AddAttribute(75, "type", "submit");
        builder.AddContent(76, CMSLoc["Send"].Value);
        builder.CloseElement();
        builder.CloseElement();
    }

    #endregion

    #region Events

    /// <summary>
    /// On the edit path the existing location is loaded and mapped into the form model. If the load
    /// fails, the form is cleared and the server's Title is shown, but a submit still targets the
    /// route Id because SubmitForm sets request.Id from it.
    /// </summary>
    protected override async Task OnParametersSetAsync()
    {
        // Look existed Location
        if (Id.HasValue)
        {
            // A fresh mapper built from LocationProfile is created every time parameters arrive on
            // the edit path.
            _mapper = new MapperConfiguration(c => { c.AddProfile<LocationProfile>(); })
                .CreateMapper();
            // Clearing before the await means the render Blazor performs while GetByIdAsync is
            // pending shows an empty form, not the previously loaded record.
            request = new LocationRequest();
            var model = await _locationManager.GetByIdAsync(Id.Value);
            if (model.Succeeded)
            {
                request = _mapper.Map<LocationResponse, LocationRequest>(model.Data);
            }
            else
            {
                // The request stays empty and the alert appears; a later submit still posts to the
                // route Id.
                requestStatus = 2;
                requestFailedError = model.Title;
            }
        }
        else
        {
            //Reset form
            if (request.Id != 0)
            {
                // Handles parameters arriving on the create route while request still holds a
                // loaded record; the explicit StateHasChanged redraws the emptied form.
                request = new LocationRequest();
                StateHasChanged();
            }
        }
    }

    /// <summary>
    /// When this instance is reused on the create route after an edit, request may still hold the
    /// loaded location (Id not 0). Clearing it after render empties the form. The next render finds
    /// Id 0, so StateHasChanged does not loop.
    /// </summary>
    protected override void OnAfterRender(bool firstRender)
    {
        if (!Id.HasValue && request.Id != 0)
        {
            request = new LocationRequest();
            StateHasChanged();
        }
    }


    private async Task SubmitForm()
    {
        // The button pulses from the render that follows the handler's first await until a result
        // arrives.
        requesting = true;
        if (Id.HasValue)
        {
            // The route Id overrides whatever Id the mapped request held; for example,
            // /location/edit/5 always submits Id 5.
            request.Id = Id.Value;
            var result = await _locationManager.EditAsync(request);
            if (result.Succeeded)
            {
                requesting = false;
                requestStatus = 1;
                // The second argument, forceLoad false, keeps navigation inside the running app;
                // the third, replace false, adds a history entry, so Back returns to this form.
                _navigationManager.NavigateTo("/locations/", false, false);
            }
            else
            {
                requesting = false;
                requestStatus = 2;
                // The form keeps the entered values, so the user can correct them and submit
                // again.
                requestFailedError = result.Title;
                return;
            }
        }
        else
        {
            // The create path leaves request.Id as it is; a freshly created request holds 0.
            var result = await _locationManager.AddAsync(request);
            if (result.Succeeded)
            {
                requesting = false;
                requestStatus = 1;
                _navigationManager.NavigateTo("/locations/", false, false);
            }
            else
            {
                requesting = false;
                requestStatus = 2;
                requestFailedError = result.Title;
                return;
            }
        }
    }

    #endregion
}

/*
 * Renders a mentorship registration form through a hand-written Blazor render tree and submits it
 * for the mentor given in the route. The route's MentorId is copied into a shared request object
 * once the component initializes, and the four text inputs write straight into that object. On a
 * valid submit, the request goes to the mentor manager, and requestStatus records the outcome.
 * requestStatus then picks what the form body shows: the inputs (0), a fixed success block (1), or
 * a localized error alert (2).
 */
using AutoMapper;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.Extensions.Localization;
using Microsoft.JSInterop;
using Presentation.Client.Helpers;
using Presentation.Client.Infrastructure.Authentication;
using Presentation.Client.Infrastructure.Managers.BootcampRegistration;
using Presentation.Client.Infrastructure.Managers.Booth;
using Presentation.Client.Infrastructure.Managers.Form;
using Presentation.Client.Infrastructure.Managers.Mentor;
using Presentation.Client.Infrastructure.Managers.Payment;
using Presentation.Client.Infrastructure.Managers.Preferences;
using Presentation.Client.Shared;
using Shared.Constants.Role;
using Shared.Requests.Exhibition.Mentor;
using System;
using System.Linq.Expressions;
using System.Threading.Tasks;

namespace Presentation.Client.Pages.Mentorship
{
    /// <summary>
    /// The int route constraint means a non-numeric mentorId segment does not match this page.
    /// </summary>
    [Authorize]
    [Layout(typeof(AuthLayout))]
    [Route("/mentorship/register/{mentorId:int}")]
    public class Register : ComponentBase
    {
        #region Parameter

        /// <summary>
        /// This is read only in OnInitializedAsync, which runs once per component instance.
        /// </summary>
        [Parameter] public int MentorId { get; set; }

        #endregion

        private IMapper _mapper;

        /// <summary>
        /// This one class string is shared by every input that BuildField renders.
        /// </summary>
        private const string InputCssClass = "form-control form-control-solid h-auto py-7 px-6 rounded-lg form-control-bl";

        /// <summary>
        /// AddMarkupContent inserts this as raw HTML, so the text is not encoded.
        /// </summary>
        private const string IntroMarkup = "<p class=\"text-justify\" style=\"line-height:28px;\"> چنانچه تمایل به ثبت نام در بخش منتورشیپ نمایشگاه بین المللی نوآوری و فناوری EXPONOVA 2023 دارید، فرم زیر را تکمیل نمایید. <br _ngcontent-pll-c3><span _ngcontent-pll-c3 class=\"text-danger\">*</span> تکمیل بخش های ستاره دار ضروری می باشد. </p>\r\n\r\n\t<br>";

        private const string SuccessMarkup = "<div class=\"alert alert-success\">\r\n\t\tثبت نام شما در منتورشیپ با موفقیت انجام شده است . در زمان نمایشگاه پس از تعیین زمان جلسه نحوه ی شرکت در جلسه از طریق ایمیل و پیامک به شما اطلاع رسانی خواهد شد\t</div>";

        /// <summary>
        /// Blazor diffs renders by sequence number, so each number has to stay fixed for its call
        /// site and must not be computed at runtime.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenComponent<EditForm>(0);
            builder.AddAttribute(1, "Model", request);
            // Blazor invokes OnValidSubmit only after the DataAnnotationsValidator inside the form
            // finds no errors on request.
            builder.AddAttribute(2, "OnValidSubmit", EventCallback.Factory.Create<EditContext>(this, SubmitForm));
            // The EditContext argument is ignored, and BuildFormContent reads the component's own
            // fields instead.
            builder.AddAttribute(3, "ChildContent", (RenderFragment<EditContext>)(context => formBuilder => BuildFormContent(formBuilder)));
            builder.CloseComponent();
            builder.AddMarkupContent(4, "\r\n\r\n<br>\r\n");
            builder.OpenElement(5, "small");
            builder.AddAttribute(6, "class", "form-text  text-center");
            // AddContent HTML-encodes localized text, unlike the markup constants.
            builder.AddContent(7, CMSLoc["RegisteredBefore"].Value);
            builder.AddContent(8, " ");
            builder.OpenElement(9, "a");
            builder.AddAttribute(10, "href", "/login");
            builder.OpenElement(11, "strong");
            builder.AddContent(12, CMSLoc["Login"].Value);
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
        }

        private void BuildFormContent(RenderTreeBuilder builder)
        {
            builder.OpenComponent<DataAnnotationsValidator>(0);
            builder.CloseComponent();
            builder.AddMarkupContent(1, "\r\n\t");
            builder.AddMarkupContent(2, IntroMarkup);
            // requestStatus defaults to 0, which shows the inputs. After a submit sets it to 1 or
            // 2, the inputs and button are not rendered again.
            if (requestStatus == 2)
            {
                builder.OpenElement(3, "div");
                builder.AddAttribute(4, "class", "alert alert-danger");
                // requestFailedError is used as a resource key. The standard localizer returns the
                // key itself when no resource matches, so an unknown Title still appears as text.
                builder.AddContent(5, ErrorLoc[requestFailedError].Value);
                builder.CloseElement();
            }
            else if (requestStatus == 1)
            {
                builder.AddMarkupContent(6, SuccessMarkup);
            }
            else
            {
                // Each field gets its own outer sequence number, and its inner numbers live inside
                // a region, so the fields cannot collide.
                BuildField(builder, 7, "WorkAddress_Fa", request.WorkAddress_Fa, value => request.WorkAddress_Fa = value, () => request.WorkAddress_Fa);
                BuildField(builder, 8, "BusinessDescription_Fa", request.BusinessDescription_Fa, value => request.BusinessDescription_Fa = value, () => request.BusinessDescription_Fa);
                BuildField(builder, 9, "BusinessStatus_Fa", request.BusinessStatus_Fa, value => request.BusinessStatus_Fa = value, () => request.BusinessStatus_Fa);
                BuildField(builder, 10, "Activity_Fa", request.Activity_Fa, value => request.Activity_Fa = value, () => request.Activity_Fa);
                builder.OpenComponent<ValidationSummary>(11);
                builder.CloseComponent();
                builder.AddMarkupContent(12, "\r\n\t\t");
                builder.OpenElement(13, "div");
                builder.AddAttribute(14, "class", "container-login100-form-btn");
                builder.OpenElement(15, "button");
                // When requesting is false, null concatenates as an empty string, which leaves
                // only a trailing space.
                builder.AddAttribute(16, "class", "login100-form-btn btn-hero-success " + (requesting ? "btn-pulse" : null));
                builder.AddAttribute(17, "type", "submit");
                builder.AddContent(18, CMSLoc["Send"].Value);
                builder.CloseElement();
                builder.CloseElement();
            }
        }

        /// <summary>
        /// value, setValue and valueExpression must all refer to the same request property. The
        /// input displays value, writes through setValue, and uses valueExpression to identify the
        /// field for validation. ValidationMessage uses the same expression to find that field's
        /// errors.
        /// </summary>
        private void BuildField(RenderTreeBuilder builder, int sequence, string labelKey, string value, Action<string> setValue, Expression<Func<string>> valueExpression)
        {
            // OpenRegion starts a fresh sequence space, so the inner numbers 0–16 can repeat
            // across all four calls.
            builder.OpenRegion(sequence);
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "form-group");
            builder.OpenElement(2, "label");
            builder.AddAttribute(3, "class", "font-size-h6 font-weight-bolder text-dark");
            // The red asterisk is static markup, and it is rendered for every field this method
            // builds.
            builder.AddMarkupContent(4, "<span class=\"text-danger\">*</span>   ");
            builder.AddContent(5, NameLoc[labelKey].Value);
            builder.CloseElement();
            builder.AddMarkupContent(6, "\r\n\t\t\t");
            builder.OpenComponent<InputText>(7);
            builder.AddAttribute(8, "class", InputCssClass);
            builder.AddAttribute(9, "type", "text");
            builder.AddAttribute(10, "autocomplete", "off");
            builder.AddAttribute(11, "Value", value);
            // Passing this as the receiver makes the component re-render after each value change.
            builder.AddAttribute(12, "ValueChanged", EventCallback.Factory.Create<string>(this, setValue));
            builder.AddAttribute(13, "ValueExpression", valueExpression);
            builder.CloseComponent();
            builder.AddMarkupContent(14, "\r\n\t\t\t");
            builder.OpenComponent<ValidationMessage<string>>(15);
            builder.AddAttribute(16, "For", valueExpression);
            builder.CloseComponent();
            builder.CloseElement();
            builder.CloseRegion();
        }

        /// <summary>
        /// CMSLoc["Lan"] is a LocalizedString, and it converts implicitly to its string value when
        /// assigned to lan.
        /// </summary>
        protected override async Task OnInitializedAsync()
        {
            request.MentorId = MentorId;
            lan = CMSLoc["Lan"];
        }
        /// <summary>
        /// The default "fa" is replaced during initialization by the localized value.
        /// </summary>
        private string lan = "fa";
        private VisitorMentorShipRegisterRequest request = new();

        private bool requesting;
        /// <summary>
        /// On success, this sets status 1, shows a dialog in the current language, then re-renders.
        /// On failure, it sets status 2 and stores the error key.
        /// </summary>
        async Task SubmitForm()
        {
            var result = await _mentorManager.RegisterAsync(request);
            if (result.Succeeded)
            {             
                requesting = false;
                requestStatus = 1;
                // An exact match on "fa" selects the Persian message, and any other language value
                // gets the English one.
                if (lan == "fa")
                {
                    // The localized language value and the message are passed to the SwalSuccess
                    // JS helper. The code awaits the helper before re-rendering.
                    await JS.SwalSuccess(CMSLoc["Lan"], "ثبت نام شما در منتورشیپ با موفقیت انجام شده است . در زمان نمایشگاه پس از تعیین زمان جلسه نحوه ی شرکت در جلسه از طریق ایمیل و پیامک به شما اطلاع رسانی خواهد شد");
                }
                else
                {
                    await JS.SwalSuccess(CMSLoc["Lan"], "Your information has been successfully submitted");
                }
                // This forces a re-render so the success markup replaces the inputs.
                StateHasChanged();
            }
            else
            {
                // This branch does not call StateHasChanged. The error alert appears through the
                // re-render that follows the completed EventCallback.
                requesting = false;
                requestStatus = 2;
                // The failure Title becomes the ErrorLoc key used in BuildFormContent.
                requestFailedError = result.Title;
            }
        }

        /// <summary>
        /// 0 means not yet submitted, 1 means succeeded and 2 means failed.
        /// </summary>
        private int requestStatus;
        private string requestFailedError;


        #region Inject
        /// <summary>
        /// RegisterAsync's result supplies Succeeded, which selects the branch in SubmitForm, and
        /// Title, which becomes the error key.
        /// </summary>
        [Inject] IMentorManager _mentorManager { get; set; }
        [Inject] IBootcampRegistrationManager _bootcampRegistrationManager { get; set; }
        [Inject] IPaymentManager _paymentManager { get; set; }
        [Inject] IBoothManager _boothManager { get; set; }
        [Inject] IFormManager _formManager { get; set; }
        [Inject] Infrastructure.Managers.Identity.Users.IUserManager _userManager { get; set; }
        [Inject] Infrastructure.Managers.Identity.Roles.IRoleManager _roleManager { get; set; }
        [Inject] PreferenceManager _preferenceManager { get; set; }
        [Inject] Infrastructure.Managers.Interceptors.IHttpInterceptorManager _interceptor { get; set; }
        [Inject] System.Net.Http.HttpClient _httpClient { get; set; }
        [Inject] IAuthorizationService _authorizationService { get; set; }
        [Inject] BlazorHeroStateProvider _stateProvider { get; set; }
        [Inject] Blazored.LocalStorage.ILocalStorageService _localStorage { get; set; }
        [Inject] NavigationManager _navigationManager { get; set; }
        [Inject] Infrastructure.Managers.Identity.Account.IAccountManager _accountManager { get; set; }
        [Inject] Infrastructure.Managers.Identity.Authentication.IAuthenticationManager _authenticationManager { get; set; }
        [Inject] IStringLocalizer<global::Shared.Resources.MenuResource> MenuLoc { get; set; }
        /// <summary>
        /// ErrorLoc resolves the stored requestFailedError key for the danger alert.
        /// </summary>
        [Inject] IStringLocalizer<global::Shared.Resources.ErrorMessageResource> ErrorLoc { get; set; }
        [Inject] IStringLocalizer<global::Shared.Resources.Exhibition.BoothResource> BoothLoc { get; set; }
        /// <summary>
        /// NameLoc turns the label keys passed to BuildField into field captions.
        /// </summary>
        [Inject] IStringLocalizer<global::Shared.Resources.DisplayNameResource> NameLoc { get; set; }
        /// <summary>
        /// CMSLoc supplies the button, login and registered-before text as well as the "Lan" value.
        /// </summary>
        [Inject] IStringLocalizer<global::Shared.Resources.CMSResource> CMSLoc { get; set; }
        /// <summary>
        /// JS is the runtime the SwalSuccess extension is called on after a successful
        /// registration.
        /// </summary>
        [Inject] IJSRuntime JS { get; set; }
        #endregion
    }
}

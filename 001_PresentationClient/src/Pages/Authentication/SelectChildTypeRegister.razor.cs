/*
 * Shows an authenticated user a grid of bootcamp cards whose parent is the bootcamp in the route,
 * or the top-level ones when no id is given. OnInitializedAsync loads the user's submitted forms
 * and up to 100 bootcamps, then calls OnParametersSet to filter them into the list that
 * BuildRenderTree draws. Each card's link and highlight depend on whether one of the user's
 * submitted forms matches the card's registration form. Moving between child routes reuses the
 * component: OnParametersSet filters the already loaded list again without fetching it a second
 * time.
 */
using Blazored.LocalStorage;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.Extensions.Localization;
using Microsoft.JSInterop;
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
using Presentation.Client.Shared;
using Shared.Requests.Exhibition.BootcampRegistration;
using Shared.Resources;
using Shared.Resources.Exhibition;
using Shared.Responses.Exhibition.Form;
using Shared.Wrapper;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;

namespace Presentation.Client.Pages.Authentication
{
    [Authorize]
    [Layout(typeof(MainLayoutWithOutMenu))]
    [Route("/register/selecttype/child/{id:int}")]
    public class SelectChildTypeRegister : ComponentBase
    {
        /// <summary>
        /// Background and Icon are stored as paths, so this host is put in front of both when the
        /// card is drawn.
        /// </summary>
        private static readonly string ApiHost = Presentation.Client.Infrastructure.Routes.Url.CoreApi;

        /// <summary>
        /// The style block is emitted first in every render; its .registered rule changes the
        /// overlay colour for cards whose form the user has already submitted.
        /// </summary>
        private const string PageStyles = "<style>\r\n\t.container-grid {\r\n\t\tdisplay: grid;\r\n\t\tgrid-template-columns: repeat(auto-fit, minmax(200px, 1fr));\r\n\t\tgap: 10px;\r\n\t\tjustify-content: center;\r\n\t\talign-items: center;\r\n\t\twidth: 100%;\r\n\t\tmax-width: 100%;\r\n\t\tpadding: 10px;\r\n\t\tbox-sizing: border-box;\r\n\t\tdirection: rtl;\r\n\t}\r\n\r\n\t#section-counter {\r\n\t\tpadding: 20px;\r\n\t\tpadding-top: 20px;\r\n\t\tpadding-bottom: 20px;\r\n\t\tpadding-top: 70px;\r\n\t\tpadding-bottom: 70px;\r\n\t}\r\n\r\n\t\t#section-counter .item-counter {\r\n\t\t\ttext-align: center;\r\n\t\t\tpadding-top: 39px;\r\n\t\t\tpadding-bottom: 34px;\r\n\t\t\tposition: relative;\r\n\t\t\tbackground-position: center;\r\n\t\t\tbackground-size: cover;\r\n\t\t\tborder-radius: 20px;\r\n\t\t\toverflow: hidden;\r\n\t\t\tmin-height: 150px;\r\n\t\t}\r\n\r\n\t\t\t#section-counter .item-counter img {\r\n\t\t\t\twidth: 70px;\r\n\t\t\t\tdisplay: inline-block;\r\n\t\t\t\tposition: relative;\r\n\t\t\t\tz-index: 2;\r\n\t\t\t}\r\n\r\n\t\t\t#section-counter .item-counter::before {\r\n\t\t\t\tcontent: \"\";\r\n\t\t\t\tposition: absolute;\r\n\t\t\t\twidth: 100%;\r\n\t\t\t\theight: 100%;\r\n\t\t\t\ttop: 0px;\r\n\t\t\t\tright: 0px;\r\n\t\t\t\tbackground: linear-gradient(315deg, rgba(0, 0, 0,25%) 30%, rgba(44,0,255,25%) 74%);\r\n\t\t\t\tbackground-color: rgba(0, 0, 0, 0);\r\n\t\t\t\tbackground-color: rgba(0, 0, 0, 0);\r\n\t\t\t\tmix-blend-mode: hard-light;\r\n\t\t\t\tbackground-color: rgba(0, 64, 255, 0.44);\r\n\t\t\t}\r\n\r\n\t\t#section-counter .registered .item-counter::before {\r\n\t\t\tbackground: linear-gradient(315deg, rgba(0, 0, 0, 25%) 30%, rgb(0 22 255 / 0%) 74%);\r\n\t\t\tbackground-color: rgb(6 199 8 / 44%);\r\n\t\t}\r\n\r\n\r\n\t\t#section-counter .item-counter .counter-number {\r\n\t\t\tcolor: #fcb715;\r\n\t\t\tfont-size: 25pt;\r\n\t\t\tdirection: ltr;\r\n\t\t}\r\n\r\n\t\t#section-counter .item-counter .des-counter {\r\n\t\t\tcolor: #ffffff;\r\n\t\t\tfont-size: 11pt;\r\n\t\t\tmargin-top: 10px;\r\n\t\t\tfont-weight: 300;\r\n\t\t\tposition: relative;\r\n\t\t\tz-index: 2;\r\n\t\t}\r\n\r\n\t.hex-counter-img {\r\n\t\tposition: absolute;\r\n\t\ttop: -50px;\r\n\t\tleft: 10px;\r\n\t\tz-index: 2;\r\n\t\twidth: 150px;\r\n\t}\r\n\r\n\t.title-counter-box {\r\n\t\ttext-align: center;\r\n\t\tz-index: 2;\r\n\t\tposition: relative;\r\n\t}\r\n\r\n\t\t.title-counter-box h3 {\r\n\t\t\tcolor: #fff;\r\n\t\t\tdisplay: inline-block;\r\n\t\t\tfont-weight: 300;\r\n\t\t\tfont-size: 1.5rem;\r\n\t\t}\r\n\r\n\t.pattern-info {\r\n\t\twidth: 80%;\r\n\t\tdisplay: none;\r\n\t\tmargin-bottom: 20px;\r\n\t}\r\n\r\n\t@media (max-width:768px) {\r\n\t\t.pattern-info {\r\n\t\t\tdisplay: inline-block;\r\n\t\t}\r\n\t}\r\n</style>\r\n";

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
        /// <summary>
        /// Its "Lan" entry is the value that AlertAsync compares with "fa" to pick the alert text.
        /// </summary>
        [Inject] private IStringLocalizer<CMSResource> CMSLoc { get; set; }
        [Inject] private IJSRuntime JS { get; set; }
        #region parameters
        /// <summary>
        /// Defaults to null, which OnParametersSet treats as a request for the top-level bootcamps.
        /// </summary>
        [Parameter]
        public int? Id { get; set; } = new int?();
        #endregion
        #region data
        /// <summary>
        /// Holds only the user's submissions, used to decide per card whether it counts as
        /// registered.
        /// </summary>
        private PaginatedList<FormSubmittedResponse> userSumbitForms = new();
        /// <summary>
        /// Every bootcamp fetched once at start; kept so that a change of route Id can be filtered
        /// without another request.
        /// </summary>
        private List<BootcampRegistrationResponse> allBootcamps = new();
        /// <summary>
        /// The filtered subset for the current Id, which is what BuildRenderTree draws.
        /// </summary>
        private List<BootcampRegistrationResponse> bootcamps = new();
        #endregion

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.AddMarkupContent(0, PageStyles);
            builder.OpenElement(1, "div");
            builder.AddAttribute(2, "id", "section-counter");
            // For these two route ids, only a fixed alert is rendered in place of the card grid,
            // whatever was loaded.
            if (Id == 6 || Id == 10)
            {
                builder.AddMarkupContent(3, "<div class=\"alert alert-success\">\r\n\t\t\tمهلت ثبت نام به پایان رسید\r\n\t\t</div>");
            }
            else
            {
                builder.AddMarkupContent(4, "<p class=\"text-center\" style=\"padding: 0px 10px 10px 10px;font-weight: bold;\">\r\n\t\t\tلطفا رقابت خود را انتخاب کنید\r\n\t\t</p>\r\n\t\t");
                builder.OpenElement(5, "div");
                builder.AddAttribute(6, "class", "slider counter-slide container-grid");
                // Sequence numbers stay the same on each pass because they mark source positions,
                // not items; the renderer diffs the repeated anchors by order.
                foreach (var bootcamp in bootcamps)
                {
                    // A card is registered when any submitted form has the same FormId as the
                    // bootcamp's RegistrationFormId; with no submissions loaded, no card is.
                    var registered = userSumbitForms.Items.Any(r => r.FormId == bootcamp.RegistrationFormId);
                    // An explicit Link wins. Otherwise, with Link null and RegistrationFormId 12,
                    // an unregistered user goes to "/f/id/12" and a registered one to
                    // "/registers/" plus the bootcamp Id. A bootcamp without a form links back to
                    // this page with its own Id, which then lists its children.
                    var link = bootcamp.Link ?? (bootcamp.RegistrationFormId.HasValue
                        ? (registered ? "/registers/" + bootcamp.Id : "/f/id/" + bootcamp.RegistrationFormId)
                        : "/register/selecttype/child/" + bootcamp.Id);

                    builder.OpenElement(7, "a");
                    builder.AddAttribute(8, "href", link);
                    // Adding the class to the anchor lets the .registered .item-counter::before
                    // rule restyle the card inside it.
                    builder.AddAttribute(9, "class", registered ? "registered" : "");
                    builder.OpenElement(10, "div");
                    builder.AddAttribute(11, "class", "item-counter slide");
                    builder.AddAttribute(12, "style", "background-image:url(" + ApiHost + bootcamp.Background + ");");
                    builder.OpenElement(13, "img");
                    builder.AddAttribute(14, "src", ApiHost + bootcamp.Icon);
                    builder.CloseElement();
                    builder.AddMarkupContent(15, "\r\n\t\t\t\t\t\t<br>\r\n\t\t\t\t\t\t");
                    builder.OpenElement(16, "div");
                    builder.AddAttribute(17, "class", "des-counter");
                    builder.AddContent(18, bootcamp.Title);
                    builder.CloseElement();
                    builder.CloseElement();
                    builder.CloseElement();
                }
                builder.CloseElement();
            }
            builder.CloseElement();
            // Trailing line breaks leave space below the grid.
            builder.AddMarkupContent(19, "\r\n<br>\r\n<br>\r\n<br>");
        }

        /// <summary>
        /// Children are selected by ParentId equal to the route Id. The route constraint makes Id
        /// always set when reached through the route, so the top-level branch applies only when no
        /// Id is supplied.
        /// </summary>
        protected override void OnParametersSet()
        {
            bootcamps = Id.HasValue
                ? allBootcamps.Where(r => r.ParentId == Id).ToList()
                : allBootcamps.Where(r => !r.ParentId.HasValue).ToList();
        }

        protected override async Task OnInitializedAsync()
        {
            // Gives Items an empty list before the request so that a render during the await, or a
            // failed response, finds no submissions rather than a null list.
            userSumbitForms.Items = new();
            var response = await _formManager.GetUserSubmitForms();
            if (response.Succeeded)
            {
                userSumbitForms = response.Data;
                // Renders once the submissions arrive so registered cards are marked, even before
                // the bootcamp list is back.
                StateHasChanged();
            }

            // Only the first page of 100 is requested, so bootcamps beyond that are not shown.
            var res = await _bootcampRegistrationManager.GetAllAsync(1, 100);
            if (res.Succeeded)
            {
                // When Items is null, allBootcamps keeps its earlier value and the filtered list
                // is left as it was.
                if (res.Data.Items != null)
                {
                    allBootcamps = res.Data.Items;
                    // Filters the new data right away so the render that follows shows the cards
                    // for the current Id.
                    OnParametersSet();

                }
                StateHasChanged();
            }
        }
        /// <summary>
        /// Shows an error alert through the JS helper, passing the localized "Lan" value and a
        /// fixed message in Persian when that value is "fa", or in English otherwise.
        /// </summary>
        private async Task AlertAsync()
        {

            if (CMSLoc["Lan"] == "fa")
            {
               await JS.SwalError(CMSLoc["Lan"], "شما قبلا در این بخش ثبت نام کرده اید");

            }
            else
            {
                await JS.SwalError(CMSLoc["Lan"], "You have already registered");
            }
        }
    }
}

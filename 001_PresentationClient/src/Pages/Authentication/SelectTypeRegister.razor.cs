/*
 * Lists the bootcamps a signed-in user can pick from as a grid of image tiles, each linking to the
 * next step for that bootcamp. OnInitializedAsync first loads the forms the user has already
 * submitted, then loads bootcamps and keeps those under the route's parent Id, or the top-level
 * ones when no Id is given. BuildRenderTree walks the kept bootcamps, marks a tile as registered
 * when the user has submitted its registration form, and picks the tile's link from the bootcamp's
 * own link, its form, or its child list. Both lists start empty, so the first render shows only
 * the heading.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.Extensions.Localization;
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
using Presentation.Client.Infrastructure.Routes;
using Presentation.Client.Shared;
using Shared.Requests.Exhibition.BootcampRegistration;
using Shared.Resources;
using Shared.Responses.Exhibition.Form;
using Shared.Wrapper;
using System.Net.Http;
using System.Net.Http.Json;
using System.Threading.Tasks;
using Blazored.LocalStorage;
using Microsoft.AspNetCore.Authorization;
using Shared.Resources.Exhibition;
using System.Collections.Generic;
using System.Linq;
using Microsoft.JSInterop;

namespace Presentation.Client.Pages.Authentication
{
    /// <summary>
    /// Two routes share the page: the bare path shows top-level bootcamps, and the {id:int} form
    /// fills Id so that only that parent's children are shown.
    /// </summary>
    [Authorize]
    [Layout(typeof(MainLayoutWithOutMenu))]
    [Route("/register/selecttype")]
    [Route("/register/selecttype/{id:int}")]
    public class SelectTypeRegister : ComponentBase
    {
        [Inject] private IBootcampRegistrationManager _bootcampRegistrationManager { get; set; }
        [Inject] private IPaymentManager _paymentManager { get; set; }
        [Inject] private IBoothManager _boothManager { get; set; }

        /// <summary>
        /// Null on the bare route; it decides the ParentId filter in OnInitializedAsync.
        /// </summary>
        [Parameter] public int? Id { get; set; }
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

        [Inject] IStringLocalizer<MenuResource> MenuLoc { get; set; }
        [Inject] IStringLocalizer<ErrorMessageResource> ErrorLoc { get; set; }

        [Inject] IStringLocalizer<BoothResource> BoothLoc { get; set; }
        [Inject] IStringLocalizer<DisplayNameResource> NameLoc { get; set; }
        [Inject] IStringLocalizer<CMSResource> CMSLoc { get; set; } = null!;

        [Inject] IJSRuntime JS { get; set; }

        /// <summary>
        /// Starts as an empty page object whose Items OnInitializedAsync sets to an empty list
        /// before any fetch, so the Any check in BuildRenderTree has a list to scan even if the
        /// fetch fails.
        /// </summary>
        PaginatedList<FormSubmittedResponse> userSumbitForms = new();
        /// <summary>
        /// Holds every item from the bootcamp response without filtering; rendering reads only
        /// bootcamps.
        /// </summary>
        List<BootcampRegistrationResponse> allBootcamps = new();
        /// <summary>
        /// The filtered subset that BuildRenderTree draws; it stays empty if the fetch fails or
        /// returns no items.
        /// </summary>
        List<BootcampRegistrationResponse> bootcamps = new();

        /// <summary>
        /// Joined directly to the Background and Icon paths with no separator, so those paths must
        /// fit the base's trailing form; for example a base ending in "/" plus "img/a.png".
        /// </summary>
        private static readonly string ApiBaseUrl = Presentation.Client.Infrastructure.Routes.Url.CoreApi;

        /// <summary>
        /// Emitted as raw markup on every render. The .registered rule swaps the blue overlay for a
        /// green tint on tiles the user already joined, and the media query shows .pattern-info
        /// only at widths up to 768px.
        /// </summary>
        private const string PageStyles =
            "<style>\r\n" +
            "\t.container-grid {\r\n\t\tdisplay: grid;\r\n\t\tgrid-template-columns: repeat(auto-fit, minmax(200px, 1fr));\r\n\t\tgap: 10px;\r\n\t\tjustify-content: center;\r\n\t\talign-items: center;\r\n\t\twidth: 100%;\r\n\t\tmax-width: 100%;\r\n\t\tpadding: 10px;\r\n\t\tbox-sizing: border-box;\r\n\t\tdirection: rtl;\r\n\t}\r\n\r\n" +
            "\t#section-counter {\r\n\t\tpadding: 20px;\r\n\t\tpadding-top: 20px;\r\n\t\tpadding-bottom: 20px;\r\n\t\tpadding-top: 70px;\r\n\t\tpadding-bottom: 70px;\r\n\t}\r\n\r\n" +
            "\t\t#section-counter .item-counter {\r\n\t\t\ttext-align: center;\r\n\t\t\tpadding-top: 39px;\r\n\t\t\tpadding-bottom: 34px;\r\n\t\t\tposition: relative;\r\n\t\t\tbackground-position: center;\r\n\t\t\tbackground-size: cover;\r\n\t\t\tborder-radius: 20px;\r\n\t\t\toverflow: hidden;\r\n\t\t\tmin-height: 150px;\r\n\t\t}\r\n\r\n" +
            "\t\t\t#section-counter .item-counter img {\r\n\t\t\t\twidth: 70px;\r\n\t\t\t\tdisplay: inline-block;\r\n\t\t\t\tposition: relative;\r\n\t\t\t\tz-index: 2;\r\n\t\t\t}\r\n\r\n" +
            "\t\t\t#section-counter .item-counter::before {\r\n\t\t\t\tcontent: \"\";\r\n\t\t\t\tposition: absolute;\r\n\t\t\t\twidth: 100%;\r\n\t\t\t\theight: 100%;\r\n\t\t\t\ttop: 0px;\r\n\t\t\t\tright: 0px;\r\n\t\t\t\tbackground: linear-gradient(315deg, rgba(0, 0, 0,25%) 30%, rgba(44,0,255,25%) 74%);\r\n\t\t\t\tbackground-color: rgba(0, 0, 0, 0);\r\n\t\t\t\tbackground-color: rgba(0, 0, 0, 0);\r\n\t\t\t\tmix-blend-mode: hard-light;\r\n\t\t\t\tbackground-color: rgba(0, 64, 255, 0.44);\r\n\t\t\t}\r\n\r\n" +
            "\t\t#section-counter .registered .item-counter::before {\r\n\t\t\tbackground: linear-gradient(315deg, rgba(0, 0, 0, 25%) 30%, rgb(0 22 255 / 0%) 74%);\r\n\t\t\tbackground-color: rgb(6 199 8 / 44%);\r\n\t\t}\r\n\r\n\r\n" +
            "\t\t#section-counter .item-counter .counter-number {\r\n\t\t\tcolor: #fcb715;\r\n\t\t\tfont-size: 25pt;\r\n\t\t\tdirection: ltr;\r\n\t\t}\r\n\r\n" +
            "\t\t#section-counter .item-counter .des-counter {\r\n\t\t\tcolor: #ffffff;\r\n\t\t\tfont-size: 11pt;\r\n\t\t\tmargin-top: 10px;\r\n\t\t\tfont-weight: 300;\r\n\t\t\tposition: relative;\r\n\t\t\tz-index: 2;\r\n\t\t}\r\n\r\n" +
            "\t.hex-counter-img {\r\n\t\tposition: absolute;\r\n\t\ttop: -50px;\r\n\t\tleft: 10px;\r\n\t\tz-index: 2;\r\n\t\twidth: 150px;\r\n\t}\r\n\r\n" +
            "\t.title-counter-box {\r\n\t\ttext-align: center;\r\n\t\tz-index: 2;\r\n\t\tposition: relative;\r\n\t}\r\n\r\n" +
            "\t\t.title-counter-box h3 {\r\n\t\t\tcolor: #fff;\r\n\t\t\tdisplay: inline-block;\r\n\t\t\tfont-weight: 300;\r\n\t\t\tfont-size: 1.5rem;\r\n\t\t}\r\n\r\n" +
            "\t.pattern-info {\r\n\t\twidth: 80%;\r\n\t\tdisplay: none;\r\n\t\tmargin-bottom: 20px;\r\n\t}\r\n\r\n" +
            "\t@media (max-width:768px) {\r\n\t\t.pattern-info {\r\n\t\t\tdisplay: inline-block;\r\n\t\t}\r\n\t}\r\n" +
            "</style>\r\n";

        /// <summary>
        /// Sequence numbers inside the loop repeat for each bootcamp, and the tiles carry no keys,
        /// so Blazor matches tiles by position.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.AddMarkupContent(0, PageStyles);
            builder.OpenElement(1, "div");
            builder.AddAttribute(2, "id", "section-counter");
            builder.AddMarkupContent(3, "<p class=\"text-center\" style=\"padding: 0px 10px 10px 10px;font-weight: bold;\">\r\n\t\tلطفا رقابت خود را انتخاب کنید\r\n\t</p>\r\n\t");
            builder.OpenElement(4, "div");
            builder.AddAttribute(5, "class", "slider counter-slide container-grid");

            foreach (var bootcamp in bootcamps)
            {
                // A tile counts as registered when any submitted form's FormId equals the
                // bootcamp's RegistrationFormId.
                var isRegistered = userSumbitForms.Items.Any(r => r.FormId == bootcamp.RegistrationFormId);

                // An explicit Link always wins. Otherwise a bootcamp with a form goes to its
                // registration view or its form: for Id 5 and form 12, "/registers/5" if form 12
                // was submitted, else "/f/id/12". With neither, the link opens
                // "/register/selecttype/child/5".
                string link;
                if (bootcamp.Link != null)
                    link = bootcamp.Link;
                else if (bootcamp.RegistrationFormId.HasValue)
                    link = isRegistered ? "/registers/" + bootcamp.Id : "/f/id/" + bootcamp.RegistrationFormId;
                else
                    link = "/register/selecttype/child/" + bootcamp.Id;

                builder.OpenElement(6, "a");
                builder.AddAttribute(7, "href", link);
                // The class is empty for unregistered tiles, so only registered ones pick up the
                // green .registered overlay rule.
                builder.AddAttribute(8, "class", isRegistered ? "registered" : "");
                builder.OpenElement(9, "div");
                builder.AddAttribute(10, "class", "item-counter slide");
                // The tile background is a CSS url built from the base address and the bootcamp's
                // Background path.
                builder.AddAttribute(11, "style", "background-image:url(" + ApiBaseUrl + bootcamp.Background + ");");
                builder.OpenElement(12, "img");
                builder.AddAttribute(13, "src", ApiBaseUrl + bootcamp.Icon);
                builder.CloseElement();
                builder.AddMarkupContent(14, "\r\n\t\t\t\t\t<br>\r\n\t\t\t\t\t");
                builder.OpenElement(15, "div");
                builder.AddAttribute(16, "class", "des-counter");
                // AddContent writes the title as text, not markup, so any HTML in a title is shown
                // literally.
                builder.AddContent(17, bootcamp.Title);
                builder.CloseElement();
                builder.CloseElement();
                builder.CloseElement();
            }

            // Closes the grid container and then the section-counter div, in the reverse order
            // they were opened.
            builder.CloseElement();
            builder.CloseElement();
            builder.AddMarkupContent(18, "\r\n<br>\r\n<br>\r\n<br>");
        }

        protected override async Task OnInitializedAsync()
        {
            // Must run before the first await, because the first render happens there and
            // BuildRenderTree reads Items.
            userSumbitForms.Items = new List<FormSubmittedResponse>();
            // If this call fails, the empty list stays in place and every tile renders as not
            // registered.
            var response = await _formManager.GetUserSubmitForms();

            if (response.Succeeded)
            {
                userSumbitForms = response.Data;
                // Forces a render between the two fetches, though bootcamps is still empty at this
                // point.
                StateHasChanged();
            }

            // Fetched with arguments 1 and 100; only the items in this one response are ever
            // filtered or shown.
            var responseBootcamp = await _bootcampRegistrationManager.GetAllAsync(1, 100);

            if (responseBootcamp.Succeeded)
            {
                // With null Items the lists keep their previous contents, which are empty on first
                // load.
                if (responseBootcamp.Data.Items != null)
                {
                    allBootcamps = responseBootcamp.Data.Items;
                    // For example, on "/register/selecttype/3" only items whose ParentId is 3 are
                    // kept; on the bare route only items with no parent are kept.
                    if (Id.HasValue)
                    {
                        bootcamps = responseBootcamp.Data.Items.Where(r => r.ParentId == Id).ToList();
                    }
                    else
                    {
                        bootcamps = responseBootcamp.Data.Items.Where(r => r.ParentId == null).ToList();
                    }
                }
                StateHasChanged();
            }
        }

        /// <summary>
        /// Chooses the message by the localized "Lan" value: "fa" gets a Persian text and any other
        /// value gets "You have already registered". That same "Lan" value is passed as SwalError's
        /// first argument.
        /// </summary>
        private async Task AlertAsync()
        {
            if (CMSLoc["Lan"] == "fa")
                await JS.SwalError(CMSLoc["Lan"], "شما قبلا در این بخش ثبت نام کرده اید");
            else
                await JS.SwalError(CMSLoc["Lan"], "You have already registered");
        }
    }
}

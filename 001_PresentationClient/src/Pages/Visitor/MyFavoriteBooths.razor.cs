/*
 * Shows the signed-in visitor's favorite booths as a paged grid of cards, and lets them remove one
 * after a confirmation. On start it loads provinces and booth types once; these are used only to
 * turn each favorite's numeric Province and BoothType into display names. When the route carries
 * an id, that booth is first added as a favorite. Pages of favorites arrive through GetData, which
 * is handed to the pagination component as a delegate, and RenderFavoriteBooths draws the cards
 * from that component's Data. Deleting takes two steps: DeleteItem records the id and opens the
 * Confirm dialog, and the answer comes back into ConfirmDelete.
 */
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.Extensions.Localization;
using Presentation.Client.Components.CrudComponents;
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
using Microsoft.JSInterop;
using Shared.Requests.Exhibition.Form;
using Shared.Requests.Exhibition.UserBoothFavorite;
using Shared.Responses.Exhibition.Booth;
using Shared.Responses.Exhibition.Common;
using Shared.Responses.Exhibition.Form;
using Shared.Responses.Exhibition.UserBoothFavorite;
using Shared.Resources;
using Shared.Resources.Exhibition;
using Shared.Wrapper;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;
using BoothRequest = Shared.Requests.Exhibition.Booth.BoothRequest;
using Presentation.Client.Infrastructure.Managers.UserBoothFavorite;

namespace Presentation.Client.Pages.Visitor
{
    /// <summary>
    /// The {id:int} constraint only matches whole-number segments, so "/myfavoritebooths/12" sets
    /// Id to 12, while a non-numeric segment matches neither route.
    /// </summary>
    [Authorize()]
    [Layout(typeof(Shared.EmptyLayout))]
    [Route("/myfavoritebooths")]
    [Route("/myfavoritebooths/{id:int}")]
    public class MyFavoriteBooths : ComponentBase
    {
        private const string BoothDomainSuffix = ".exhibition.example";
        private static readonly string LogoBaseUrl = Presentation.Client.Infrastructure.Routes.Url.CoreApi;
        /// <summary>
        /// Inline onerror handler for the logo images: it clears itself before swapping in the
        /// local logo, so a fallback image that also fails cannot fire the handler again.
        /// </summary>
        private const string FallbackLogoScript = "this.onerror=null;this.src='/images/logo.png';";

        /// <summary>
        /// Emitted as raw markup at sequence 0, so these rules apply to the whole page, including
        /// the cards drawn inside the pagination component.
        /// </summary>
        private const string PageStyle = "<style>\r\n\t.event-item {\r\n\t\tpadding: 15px;\r\n\t\tborder: 1px solid #f3f6f9;\r\n\t\tpadding-bottom: 0px;\r\n\t\tborder-radius: 10px;\r\n\t\tbox-shadow: 5px 0px 0px #fcb715;\r\n\t\tbackground-color: #f3f6f9;\r\n\t\tposition: relative;\r\n\t\tmargin-bottom: 15px;\r\n\t}\r\n\r\n\t.event-title {\r\n\t\tcolor: #000 !important;\r\n\t\tfont-weight: 500 !important;\r\n\t}\r\n\r\n\t.event-item p {\r\n\t\tfont-size: 10pt;\r\n\t\tfont-weight: 300;\r\n\t\tcolor: #969697;\r\n\t\toverflow: hidden;\r\n\t\ttext-overflow: ellipsis;\r\n\t\twhite-space: nowrap;\r\n\t}\r\n\r\n\t.event-item i {\r\n\t}\r\n\r\n\t.trash-btn {\r\n\t\tposition: absolute;\r\n\t\tleft: 15px;\r\n\t\tcolor: #8a8a8a;\r\n\t\tcursor: pointer;\r\n\t}\r\n</style>\r\n<br>\r\n<br>\r\n";

        private const string HeaderMarkup = "<div class=\"header text-center\"><img src=\"/images/logo.png?ver=2\" class=\"img-responsive\" style=\"max-width: 250px; display: inline-block;\"></div>\r\n\r\n<br>\r\n";

        [Inject] private IUserBoothFavoriteManager _userBoothFavoriteManager { get; set; }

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

        [Inject] private Infrastructure.Authentication.BlazorHeroStateProvider _stateProvider { get; set; }

        [Inject] private Blazored.LocalStorage.ILocalStorageService _localStorage { get; set; }

        [Inject] private NavigationManager _navigationManager { get; set; }

        [Inject] private IAccountManager _accountManager { get; set; }

        [Inject] private IAuthenticationManager _authenticationManager { get; set; }

        [Inject] private IStringLocalizer<MenuResource> MenuLoc { get; set; }

        [Inject] private IStringLocalizer<ErrorMessageResource> ErrorLoc { get; set; }

        [Inject] private IStringLocalizer<BoothResource> BoothLoc { get; set; }

        [Inject] private IStringLocalizer<DisplayNameResource> NameLoc { get; set; }

        [Inject] private IStringLocalizer<CMSResource> CMSLoc { get; set; }

        [Inject] private IJSRuntime JS { get; set; }
        /// <summary>
        /// Passed to the pagination component as its Item parameter; this page never reads or
        /// changes it.
        /// </summary>
        private UserBoothFavoriteResponse item = new UserBoothFavoriteResponse();
        /// <summary>
        /// Filled by the reference capture in BuildRenderTree; RenderFavoriteBooths takes the items
        /// to draw from this component's Data rather than from the data field.
        /// </summary>
        private PaginationComponent<UserBoothFavoriteResponse> paginationComponent;
        /// <summary>
        /// Holds the latest page returned by GetData and is passed to the pagination component as
        /// Data on each render.
        /// </summary>
        private PaginatedList<UserBoothFavoriteResponse> data = new PaginatedList<UserBoothFavoriteResponse>();
        /// <summary>
        /// Reused for the add-on-arrival call in OnInitializedAsync, where only its Id is set.
        /// </summary>
        private UserBoothFavoriteRequest userAgendaRequest = new UserBoothFavoriteRequest();
        /// <summary>
        /// Only page 1 with 100 booth types is loaded, so a favorite whose type is not in that page
        /// shows the home icon with no title.
        /// </summary>
        private PaginatedList<BoothTypeResponse> boothTypes = new PaginatedList<BoothTypeResponse>();
        private List<ProvinceResponse> provinces = new List<ProvinceResponse>();
        /// <summary>
        /// Assigned by the reference capture on the Confirm component, so it is available only
        /// after the page has rendered once.
        /// </summary>
        private Confirm deleteConfirmation { get; set; }
        /// <summary>
        /// Carries the chosen favorite's id from DeleteItem to ConfirmDelete across the dialog
        /// round trip.
        /// </summary>
        private int selectedId { get; set; }

        [Parameter]
        public int? Id { get; set; }
        /// <summary>
        /// Matches the delegate signature the pagination component expects; search and sort
        /// arguments are ignored, and only the page number and size reach the manager. On failure,
        /// data keeps its previous page and no re-render is requested.
        /// </summary>
        private async Task GetData(string search, int curPage, int pageSize, string sortDir, string sortColumnName)
        {
            var result = await _userBoothFavoriteManager.GetAllAsync(curPage, pageSize);
            if (result.Succeeded)
            {
                data = result.Data;
                // Requests a re-render so the new page is handed to the pagination component as
                // Data.
                StateHasChanged();
            }
        }

        /// <summary>
        /// Loads both lookup lists first, so names can be resolved once favorites render. Then, for
        /// a route id, it adds that booth as a favorite and shows page 1 with 10 items.
        /// </summary>
        protected override async Task OnInitializedAsync()
        {
            var provinceResult = await _boothManager.GetProvincesAsync();
            provinces = provinceResult.Data;

            var boothTypesResult = await _boothManager.GetBoothTypesAsync(1, 100);
            boothTypes = boothTypesResult.Data;

            // Without an id, this method loads no favorites itself; the list comes only from the
            // pagination component calling GetData.
            if (Id != null)
            {
                userAgendaRequest.Id = Id.Value;
                var result = await _userBoothFavoriteManager.AddAsync(userAgendaRequest);
                if (result.Succeeded)
                {
                    // The refresh happens only when the add succeeded; a failed add leaves data as
                    // its initial empty list.
                    await GetData(null, 1, 10, null, null);
                }
            }
        }

        protected void DeleteItem(int Id)
        {
            selectedId = Id;
            // selectedId must be set before Show, because ConfirmDelete reads it when the answer
            // arrives.
            deleteConfirmation.Show();
        }

        /// <summary>
        /// Wired to the Confirm component's ConfirmationChanged callback. A false answer does
        /// nothing, and after a successful delete the list reloads at page 1 with a page size of
        /// 10, whatever page was showing before.
        /// </summary>
        protected async Task ConfirmDelete(bool deleteConfirmed)
        {
            if (deleteConfirmed)
            {
                var result = await _userBoothFavoriteManager.DeleteAsync(selectedId);
                if (result.Succeeded)
                {
                    await GetData(null, 1, 10, null, null);
                }
            }
        }

        /// <summary>
        /// Sequence numbers 0–20 and 65–71 are used here and 21–64 inside RenderFavoriteBooths.
        /// Blazor diffs the tree by these numbers, so each must stay a fixed literal for its spot.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.AddMarkupContent(0, PageStyle);
            builder.AddMarkupContent(1, HeaderMarkup);

            builder.OpenElement(2, "div");
            builder.AddAttribute(3, "class", "container");
            builder.OpenElement(4, "div");
            builder.AddAttribute(5, "class", "card card-xl-stretch mb-xl-8");

            builder.OpenElement(6, "div");
            builder.AddAttribute(7, "class", "card-header ");
            builder.AddAttribute(8, "style", "font-size: 15pt;");
            builder.AddContent(9, NameLoc["My favorite booths"].Value);
            builder.CloseElement();
            builder.AddMarkupContent(10, "\r\n\t\t");

            builder.OpenElement(11, "div");
            builder.AddAttribute(12, "class", "card-body");
            builder.OpenElement(13, "section");
            builder.AddAttribute(14, "class", "section-event");

            builder.OpenComponent<PaginationComponent<UserBoothFavoriteResponse>>(15);
            builder.AddAttribute(16, "Item", item);
            builder.AddAttribute(17, "Data", data);
            builder.AddAttribute(18, "ShowSearch", false);
            builder.AddAttribute(19, "GetData", new Func<string, int, int, string, string, Task>(GetData));
            // The card grid is passed as ChildContent, so it is rendered inside the pagination
            // component rather than directly by this page.
            builder.AddAttribute(20, "ChildContent", (RenderFragment)RenderFavoriteBooths);
            builder.AddComponentReferenceCapture(65, component => paginationComponent = (PaginationComponent<UserBoothFavoriteResponse>)component);
            builder.CloseComponent();

            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.AddMarkupContent(66, "\r\n\r\n");

            // Placed after the container and outside any condition, so the dialog is always in the
            // tree for DeleteItem to show.
            builder.OpenComponent<Confirm>(67);
            builder.AddAttribute(68, "ConfirmationChanged", EventCallback.Factory.Create<bool>(this, ConfirmDelete));
            builder.AddAttribute(69, "ConfirmationTitle", CMSLoc["Confirm delete"].Value);
            builder.AddAttribute(70, "ConfirmationMessage", CMSLoc["Are you sure you want to delete?"].Value);
            builder.AddComponentReferenceCapture(71, component => deleteConfirmation = (Confirm)component);
            builder.CloseComponent();
        }

        /// <summary>
        /// Builds one card per item of the pagination component's current page. When that component
        /// has no Data, only the empty row div is emitted.
        /// </summary>
        private void RenderFavoriteBooths(RenderTreeBuilder builder)
        {
            builder.OpenElement(21, "div");
            builder.AddAttribute(22, "class", "row");
            // paginationComponent is dereferenced here without a check, so this fragment relies on
            // the reference capture having already been assigned.
            if (paginationComponent.Data != null)
            {
                foreach (var favorite in paginationComponent.Data.Items)
                {
                    builder.OpenElement(23, "div");
                    builder.AddAttribute(24, "class", "col-sm-6 col-lg-4 col-xl-3");
                    builder.OpenElement(25, "div");
                    builder.AddAttribute(26, "class", "event-item");

                    builder.OpenElement(27, "a");
                    builder.AddAttribute(28, "class", "trash-btn");
                    // Each iteration of foreach has its own favorite variable, so every trash icon
                    // passes its own favorite's Id to DeleteItem.
                    builder.AddAttribute(29, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => DeleteItem(favorite.Id)));
                    builder.AddAttribute(30, "title", CMSLoc["Delete"].Value);
                    builder.AddMarkupContent(31, "<i class=\"fa fa-trash\"></i>");
                    builder.CloseElement();
                    builder.AddMarkupContent(32, "\r\n\r\n\t\t\t\t\t\t\t\t\t\t\t");

                    builder.OpenElement(33, "div");
                    builder.AddAttribute(34, "class", "row");

                    builder.OpenElement(35, "div");
                    builder.AddAttribute(36, "class", "col-md-5");
                    builder.AddAttribute(37, "style", " padding-bottom: 15px; display: flex; align-items: center;");
                    // With a Virtual entry, both the logo and the name become links to the booth's
                    // domain; without one, both render as plain content.
                    if (favorite.Virtual != null)
                    {
                        builder.OpenElement(38, "a");
                        builder.AddAttribute(39, "href", "http://" + favorite.Virtual.Domain + BoothDomainSuffix);
                        builder.OpenElement(40, "img");
                        // LogoBaseUrl and Logo are joined with no separator added, so any slash
                        // between them must come from one of the two values.
                        builder.AddAttribute(41, "src", LogoBaseUrl + favorite.Logo);
                        builder.AddAttribute(42, "style", "width:100%");
                        builder.AddAttribute(43, "onerror", FallbackLogoScript);
                        builder.CloseElement();
                        builder.CloseElement();
                    }
                    else
                    {
                        builder.OpenElement(44, "img");
                        builder.AddAttribute(45, "src", LogoBaseUrl + favorite.Logo);
                        builder.AddAttribute(46, "style", "width:100%");
                        builder.AddAttribute(47, "onerror", FallbackLogoScript);
                        builder.CloseElement();
                    }
                    builder.CloseElement();
                    builder.AddMarkupContent(48, "\r\n\t\t\t\t\t\t\t\t\t\t\t\t");

                    builder.OpenElement(49, "div");
                    builder.AddAttribute(50, "class", "col-md-7");
                    if (favorite.Virtual != null)
                    {
                        builder.OpenElement(51, "a");
                        builder.AddAttribute(52, "href", "http://" + favorite.Virtual.Domain + BoothDomainSuffix);
                        builder.OpenElement(53, "p");
                        builder.AddAttribute(54, "class", "event-title");
                        builder.AddContent(55, favorite.Name_Fa);
                        builder.CloseElement();
                        builder.CloseElement();
                    }
                    else
                    {
                        builder.OpenElement(56, "p");
                        builder.AddAttribute(57, "class", "event-title");
                        builder.AddContent(58, favorite.Name_Fa);
                        builder.CloseElement();
                    }

                    // Names come from the list loaded in OnInitializedAsync. FirstOrDefault yields
                    // null for an unknown id, and AddContent then renders nothing after the icon.
                    if (boothTypes?.Items != null)
                    {
                        builder.OpenElement(59, "p");
                        builder.AddMarkupContent(60, "<i class=\"fa fa-home\"></i>  ");
                        builder.AddContent(61, boothTypes.Items.Where(r => r.Id == favorite.BoothType).FirstOrDefault()?.Title_Fa);
                        builder.CloseElement();
                    }

                    // Skipped only when the province list is missing or empty. An unmatched Province id still
                    // renders the icon with no name.
                    if (provinces != null && provinces.Any())
                    {
                        builder.OpenElement(62, "p");
                        builder.AddMarkupContent(63, "<i class=\"fa fa-location\"></i>  ");
                        builder.AddContent(64, provinces.Where(r => r.Id == favorite.Province).FirstOrDefault()?.Name_Fa);
                        builder.CloseElement();
                    }

                    // Closes, in order, the col-md-7 div, the inner row, the event-item card and
                    // the column div opened for this favorite.
                    builder.CloseElement();
                    builder.CloseElement();
                    builder.CloseElement();
                    builder.CloseElement();
                }
            }
            builder.CloseElement();
        }
    }
}

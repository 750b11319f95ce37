/*
 * Renders an admin page at "/newses" that shows news records in a paged table and deletes a record
 * only after the user confirms it in a dialog. A list component is handed the GetData callback,
 * which fetches one page from the news manager, stores it in data and re-renders. Each row has an
 * edit link and a delete button. The button stores the row's id in selectedId and opens the
 * Confirm dialog, whose answer comes back through ConfirmDelete. That method deletes the stored id
 * and, on success, asks the list component to reload, using the list and dialog instances captured
 * into fields during rendering.
 */
using Blazored.LocalStorage;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.Extensions.Localization;
using Presentation.Client.Components.CrudComponents;
using Presentation.Client.Infrastructure.Authentication;
using Presentation.Client.Infrastructure.Managers.Interceptors;
using Shared.Requests.Exhibition.News;
using Shared.Resources;
using Shared.Resources.Exhibition;
using Shared.Responses.Exhibition.News;
using Shared.Wrapper;
using System.Net.Http;
using System.Threading.Tasks;

namespace Presentation.Client.Pages.Admin.News
{
    [Authorize]
    [Route("/newses")]
    public class Index : ComponentBase
    {
        #region Parameters

        /// <summary>
        /// Passed to the list component as a value; the row loop declares its own item variable,
        /// which hides this field inside that loop.
        /// </summary>
        private NewsResponse item = new NewsResponse();
        private NewsRequest request = new NewsRequest();
        /// <summary>
        /// Starts as an empty list so the list component gets a non-null value before the first
        /// fetch; GetData replaces it whole on each successful response.
        /// </summary>
        private PaginatedList<NewsResponse> data = new PaginatedList<NewsResponse>();
        
        #region Components

        /// <summary>
        /// Filled by the reference capture at the end of the list component call, so it stays null
        /// until the page has rendered once; ConfirmDelete depends on it being set.
        /// </summary>
        private ListComponent<NewsResponse> listComponent;

        #endregion Components

        #endregion Parameters

        /// <summary>
        /// Each integer argument is a sequence number that Blazor uses to match nodes between
        /// renders; each position keeps a fixed, unique, increasing number, so any added markup
        /// needs its own new numbers.
        /// </summary>
        protected override void BuildRenderTree(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder)
        {
            __builder.OpenElement(0, "div");
            __builder.AddAttribute(1, "class", "card card-xl-stretch mb-xl-8");
            __builder.OpenElement(2, "div");
            __builder.AddAttribute(3, "class", "card-header ");
            __builder.AddContent(4, CMSLoc["RecordsList"]);
            __builder.CloseElement();
            __builder.AddMarkupContent(5, "\r\n\t");
            __builder.OpenElement(6, "div");
            __builder.AddAttribute(7, "class", "card-body");
            // Gives the list component item, data, GetData as its paging callback, an empty
            // fragment, the header row fragment and the body row fragment; the final lambda stores
            // the created instance in listComponent.
            __Blazor.Presentation.Client.Pages.Admin.News.Index.TypeInference.CreateListComponent_0<NewsResponse>(__builder, 8, 9, item, 10, data, 11, new System.Func<string, int, int, string, string, System.Threading.Tasks.Task>(GetData), 12, (Microsoft.AspNetCore.Components.RenderFragment)((__builder2) =>
            {
            }), 13, (Microsoft.AspNetCore.Components.RenderFragment)((__builder2) =>
            {
                __builder2.OpenElement(14, "tr");
                __builder2.OpenElement(15, "th");
                __builder2.AddAttribute(16, "class", "sort-th");
                __builder2.AddContent(17, NameLoc["Id"]);
                __builder2.CloseElement();
                __builder2.AddMarkupContent(18, "\r\n\t\t\t\t\t");
                __builder2.OpenElement(19, "th");
                __builder2.AddAttribute(20, "class", "sort-th");
                __builder2.AddContent(21, NameLoc["Title_Fa"]);
                __builder2.CloseElement();
                __builder2.AddMarkupContent(22, "\r\n\t\t\t\t\t\t");
                __builder2.OpenElement(23, "th");
                __builder2.AddAttribute(24, "class", "sort-th");
                __builder2.AddContent(25, NameLoc["Title_En"]);
                __builder2.CloseElement();
                __builder2.AddMarkupContent(26, "\r\n\t\t\t\t\t");
                __builder2.OpenElement(27, "th");
                __builder2.AddContent(28, CMSLoc["Action"]);
                __builder2.CloseElement();
                __builder2.CloseElement();
            })
            , 29, (Microsoft.AspNetCore.Components.RenderFragment)((__builder2) =>
            {
                // Rows come from the list component's own Data rather than the data field; while
                // it is null the table body stays empty.
                if ((object)listComponent.Data != null)
                {
                    foreach (var item in listComponent.Data.Items)
                    {
                        __builder2.OpenElement(30, "tr");
                        __builder2.OpenElement(31, "td");
                        __builder2.AddContent(32, item.Id);
                        __builder2.CloseElement();
                        __builder2.AddMarkupContent(33, "\r\n\t\t\t\t\t\t\t");
                        __builder2.OpenElement(34, "td");
                        __builder2.AddContent(35, item.Title_Fa);
                        __builder2.CloseElement();
                        __builder2.AddMarkupContent(36, "\r\n\t\t\t\t\t\t\t");
                        __builder2.OpenElement(37, "td");
                        __builder2.AddContent(38, item.Title_En);
                        __builder2.CloseElement();
                        __builder2.AddMarkupContent(39, "\r\n\t\t\t\t\t\t\t");
                        __builder2.OpenElement(40, "td");
                        __builder2.OpenElement(41, "a");
                        __builder2.AddAttribute(42, "class", "btn btn-warning  btn-icon  mb-2");
                        // Builds the edit address from the row id, for example id 42 gives
                        // "/news/edit/42".
                        __builder2.AddAttribute(43, "href", "/news/edit/" + item.Id.ToString());
                        __builder2.AddAttribute(44, "title", CMSLoc["Edit"]);
                        __builder2.AddMarkupContent(45, "<i class=\"fa fa-pencil\"></i>");
                        __builder2.CloseElement();
                        __builder2.AddMarkupContent(46, "\r\n\t\t\t\t\t\t\t\t");
                        __builder2.OpenElement(47, "a");
                        __builder2.AddAttribute(48, "class", "btn btn-danger  btn-icon  mb-2");
                        // A foreach loop variable is fresh on each pass, so every lambda keeps its
                        // own row; clicking the button on row 42 calls DeleteItem(42).
                        __builder2.AddAttribute(49, "onclick", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, () => DeleteItem(item.Id)));
                        __builder2.AddAttribute(50, "title", CMSLoc["Delete"]);
                        __builder2.AddMarkupContent(51, "<i class=\"fa fa-trash\"></i>");
                        __builder2.CloseElement();
                        __builder2.CloseElement();
                        __builder2.CloseElement();
                    }
                }
            })
            , 52, (System.Action<ListComponent<NewsResponse>>)((__value) => listComponent = __value));
            __builder.CloseElement();
            __builder.CloseElement();
            __builder.AddMarkupContent(53, "\r\n\r\n");
            __builder.OpenComponent<global::Presentation.Client.Components.CrudComponents.Confirm>(54);
            // The dialog reports the user's yes or no as a bool, which is routed into
            // ConfirmDelete.
            __builder.AddAttribute(55, "ConfirmationChanged", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<bool>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<bool>(this, ConfirmDelete)));
            __builder.AddAttribute(56, "ConfirmationTitle", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>(CMSLoc["Confirm delete"]));
            __builder.AddAttribute(57, "ConfirmationMessage", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>(CMSLoc["Are you sure you want to delete?"]));
            // Keeps the dialog instance so DeleteItem can call Show on it.
            __builder.AddComponentReferenceCapture(58, (__value) => {
                deleteConfirmation = (global::Presentation.Client.Components.CrudComponents.Confirm)__value;
            }
            );
            __builder.CloseComponent();
        }
        #region Components

        private Confirm deleteConfirmation { get; set; }

        #endregion Components

        /// <summary>
        /// Carries the id from DeleteItem to ConfirmDelete; a second click before the answer
        /// overwrites it, so the dialog acts on the most recent row clicked.
        /// </summary>
        private int selectedId { get; set; }

        #region CRUD Functions
        /// <summary>
        /// Only the page number, page size and search text reach the manager; the two sort
        /// arguments are received but not passed on.
        /// </summary>
        private async Task GetData(string search, int curPage, int pageSize, string sortDir, string sortColumnName)
        {
            var response = await _newsManager.GetAllAsync(curPage, pageSize, search);
            // On a failed response data keeps the previous page and no re-render is asked for.
            if (response.Succeeded)
            {
                data = response.Data;
                // Requests a re-render so the list component receives the new data value.
                StateHasChanged();
            }
        }

        protected void DeleteItem(int Id)
        {
            selectedId = Id;
            // Opens the dialog without deleting anything; the delete waits for the answer that
            // reaches ConfirmDelete.
            deleteConfirmation.Show();
        }

        protected async Task ConfirmDelete(bool deleteConfirmed)
        {
            // A "no" answer leaves everything unchanged, including selectedId.
            if (deleteConfirmed)
            {
                var response = await _newsManager.DeleteAsync(selectedId);
                if (response.Succeeded)
                {
                    // Reloads the list so the deleted row disappears; if the delete fails the
                    // table is left as it was.
                    await listComponent.RefreshData();
                }
            }
        }
        #endregion CRUD Functions

        #region Injection

        /// <summary>
        /// Supplies the paged fetch and the delete calls; both results are checked through
        /// Succeeded, and the fetch's page is read from Data.
        /// </summary>
        [Inject] private Presentation.Client.Infrastructure.Managers.News.INewsManager _newsManager { get; set; }
        [Inject] private Presentation.Client.Infrastructure.Managers.BootcampRegistration.IBootcampRegistrationManager _bootcampRegistrationManager { get; set; }
        [Inject] private Presentation.Client.Infrastructure.Managers.Payment.IPaymentManager _paymentManager { get; set; }

        [Inject] private Presentation.Client.Infrastructure.Managers.Booth.IBoothManager _boothManager { get; set; }
        [Inject] private Presentation.Client.Infrastructure.Managers.Form.IFormManager _formManager { get; set; }

        [Inject] private Presentation.Client.Infrastructure.Managers.Identity.Users.IUserManager _userManager { get; set; }
        [Inject] private Presentation.Client.Infrastructure.Managers.Identity.Roles.IRoleManager _roleManager { get; set; }
        [Inject] private Presentation.Client.Infrastructure.Managers.Preferences.PreferenceManager _preferenceManager { get; set; }
        [Inject] private IHttpInterceptorManager _interceptor { get; set; }
        [Inject] private HttpClient _httpClient { get; set; }
        [Inject] private IAuthorizationService _authorizationService { get; set; }
        [Inject] private BlazorHeroStateProvider _stateProvider { get; set; }
        [Inject] private ILocalStorageService _localStorage { get; set; }
        [Inject] private NavigationManager _navigationManager { get; set; }
        [Inject] private Presentation.Client.Infrastructure.Managers.Identity.Account.IAccountManager _accountManager { get; set; }
        [Inject] private Presentation.Client.Infrastructure.Managers.Identity.Authentication.IAuthenticationManager _authenticationManager { get; set; }
        [Inject] private IStringLocalizer<MenuResource> MenuLoc { get; set; }
        [Inject] private IStringLocalizer<ErrorMessageResource> ErrorLoc { get; set; }
        [Inject] private IStringLocalizer<BoothResource> BoothLoc { get; set; }
        /// <summary>
        /// NameLoc gives the column header texts keyed by field name; CMSLoc gives the card title,
        /// action header, button titles and dialog texts.
        /// </summary>
        [Inject] private IStringLocalizer<DisplayNameResource> NameLoc { get; set; }
        [Inject] private IStringLocalizer<CMSResource> CMSLoc { get; set; }

        [Inject] private Microsoft.JSInterop.IJSRuntime JS { get; set; }

        #endregion Injection
    }
}

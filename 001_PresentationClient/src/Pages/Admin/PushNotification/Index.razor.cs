/*
 * Renders a signed-in page that lists push notifications inside a card, and leaves paging and the
 * table frame to a generic ListComponent. BuildRenderTree builds the markup by hand. It passes the
 * list component the header and row fragments and a GetData callback, and it captures a reference
 * to the component. When the list asks for a page, GetData fetches it from the push-notification
 * manager, stores it in the data field and asks for a re-render. RenderRows then reads the rows
 * back through the captured component reference, not through the field.
 */
using System;
using System.Net.Http;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.Extensions.Localization;
using Microsoft.JSInterop;
using Blazored.LocalStorage;
using Shared.Wrapper;
using Presentation.Client.Infrastructure.Managers.Preferences;
using Presentation.Client.Infrastructure.Managers.Identity.Users;
using Presentation.Client.Infrastructure.Managers.Identity.Roles;
using Presentation.Client.Infrastructure.Managers.Identity.Account;
using Presentation.Client.Infrastructure.Managers.Identity.Authentication;
using Presentation.Client.Infrastructure.Managers.Interceptors;
using Presentation.Client.Infrastructure.Authentication;
using Presentation.Client.Components.CrudComponents;
using Presentation.Client.Infrastructure.Managers.Booth;
using Presentation.Client.Infrastructure.Managers.BootcampRegistration;
using Shared.Resources;
using Shared.Resources.Exhibition;
using Presentation.Client.Infrastructure.Managers.Form;
using Presentation.Client.Infrastructure.Managers.Payment;
using Presentation.Client.Infrastructure.Managers.PushNotification;
using Shared.Responses.Exhibition.PushNotification;

namespace Presentation.Client.Pages.Admin.PushNotification
{
    [Authorize]
    [Route("/pushNotifications")]
    public class Index : ComponentBase
    {
        #region [Private-Members]

        [Inject] private IPushNotificationManager _pushNotificationManager { set; get; }
        [Inject] private IBootcampRegistrationManager _bootcampRegistrationManager { set; get; }
        [Inject] private IPaymentManager _paymentManager { set; get; }
        [Inject] private IBoothManager _boothManager { set; get; }
        [Inject] private IFormManager _formManager { set; get; }
        [Inject] private IUserManager _userManager { set; get; }
        [Inject] private IRoleManager _roleManager { set; get; }
        [Inject] private PreferenceManager _preferenceManager { set; get; }
        [Inject] private IHttpInterceptorManager _interceptor { set; get; }
        [Inject] private HttpClient _httpClient { set; get; }
        [Inject] private IAuthorizationService _authorizationService { set; get; }
        [Inject] private BlazorHeroStateProvider _stateProvider { set; get; }
        [Inject] private ILocalStorageService _localStorage { set; get; }
        [Inject] private NavigationManager _navigationManager { get; set; }
        [Inject] private IAccountManager _accountManager { get; set; }
        [Inject] private IAuthenticationManager _authenticationManager { get; set; }
        [Inject] private IStringLocalizer<MenuResource> MenuLoc { get; set; }
        [Inject] private IStringLocalizer<ErrorMessageResource> ErrorLoc { get; set; }
        [Inject] private IStringLocalizer<BoothResource> BoothLoc { get; set; }
        [Inject] private IStringLocalizer<DisplayNameResource> NameLoc { get; set; }
        [Inject] private IStringLocalizer<CMSResource> CMSLoc { get; set; }
        [Inject] private IJSRuntime JS { get; set; }
        private PushNotificationResponse item = new();
        private PaginatedList<PushNotificationResponse> data = new();
        private ListComponent<PushNotificationResponse> listComponent;
        private Confirm deleteConfirmation { set; get; }
        private int selectedId { set; get; }

        /// <summary>
        /// The order of these keys must match the order of the AddCell calls in RenderRows, or
        /// headers will sit over the wrong columns. Each key is looked up in NameLoc, so the
        /// localized text appears and not the raw key.
        /// </summary>
        private static readonly string[] headerKeys = { "Id", "Title_Fa", "Body_Fa", "Title_En", "Body_En" };

        #endregion

        #region [Methods]

        /// <summary>
        /// The sequence numbers are fixed literals so that Blazor's diff can match frames between
        /// renders. Gaps such as the missing 5 are allowed as long as the numbers rise in source
        /// order.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "card card-xl-stretch mb-xl-8");

            builder.OpenElement(2, "div");
            builder.AddAttribute(3, "class", "card-header ");
            builder.AddContent(4, (string)CMSLoc["RecordsList"]);
            builder.CloseElement();

            builder.OpenElement(6, "div");
            builder.AddAttribute(7, "class", "card-body");

            builder.OpenComponent<ListComponent<PushNotificationResponse>>(8);
            builder.AddAttribute(9, "Item", item);
            builder.AddAttribute(10, "Data", data);
            // The list component calls this with search text, page, page size, sort direction and
            // sort column. GetData forwards only the page and the page size.
            builder.AddAttribute(11, "GetData", new Func<string, int, int, string, string, Task>(GetData));
            builder.AddAttribute(12, "TableHeader", (RenderFragment)RenderHeader);
            builder.AddAttribute(33, "RowTemplate", (RenderFragment)RenderRows);
            // The reference is set only after the child has rendered. Until then listComponent is
            // null, which is why RenderRows checks it before use.
            builder.AddComponentReferenceCapture(49, value => listComponent = (ListComponent<PushNotificationResponse>)value);
            builder.CloseComponent();

            builder.CloseElement();
            builder.CloseElement();
        }

        private void RenderHeader(RenderTreeBuilder builder)
        {
            builder.OpenElement(13, "tr");
            foreach (var key in headerKeys)
            {
                builder.OpenElement(14, "th");
                builder.AddAttribute(15, "class", "sort-th");
                builder.AddContent(16, (string)NameLoc[key]);
                builder.CloseElement();
            }
            builder.CloseElement();
        }

        private void RenderRows(RenderTreeBuilder builder)
        {
            // On the first render, or before any page has loaded, either value can be null, so the
            // table body is left empty.
            if (listComponent?.Data == null)
                return;

            foreach (var c in listComponent.Data.Items)
            {
                builder.OpenElement(34, "tr");
                // Each AddCell call uses two sequence numbers, so the calls step by three: 35, 38,
                // 41, 44, 47. The last one reaches 48, which stays below the 49 used for the
                // reference capture.
                AddCell(builder, 35, c.Id);
                AddCell(builder, 38, c.Title_Fa);
                AddCell(builder, 41, c.Body_Fa);
                AddCell(builder, 44, c.Title_En);
                AddCell(builder, 47, c.Body_En);
                builder.CloseElement();
            }
        }

        /// <summary>
        /// The td element takes the given sequence number and its content takes sequence+1. For
        /// example, 44 gives td 44 and content 45. AddContent renders the value as text, so Id is
        /// shown as its string form.
        /// </summary>
        private static void AddCell(RenderTreeBuilder builder, int sequence, object value)
        {
            builder.OpenElement(sequence, "td");
            builder.AddContent(sequence + 1, value);
            builder.CloseElement();
        }

        /// <summary>
        /// If the call does not succeed, data keeps its previous page and no re-render is
        /// requested. On success, StateHasChanged re-runs BuildRenderTree, which passes the new
        /// data to the list component's Data parameter.
        /// </summary>
        private async Task GetData(string search, int curPage, int pageSize, string sortDir, string sortColumnName)
        {
            var result = await _pushNotificationManager.GetAllAsync(curPage, pageSize);
            if (result.Succeeded)
            {
                data = result.Data;
                StateHasChanged();
            }
        }

        #endregion
    }
}

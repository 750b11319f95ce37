/*
 * Renders the admin FAQ list page as a card whose body hosts a generic list component for FAQ
 * records, plus a delete confirmation dialog. The list component is handed GetData, which fetches
 * a page of FAQs through the FAQ manager; a successful fetch replaces the data field and
 * re-renders, handing the new page to the list. Each row's delete button stores that row's Id and
 * opens the dialog, and the dialog's answer drives ConfirmDelete, which deletes the stored Id and
 * asks the list to refresh. Edit buttons are plain links to a per-record edit route.
 */
using Blazored.LocalStorage;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.Extensions.Localization;
using Microsoft.JSInterop;
using Presentation.Client.Components.CrudComponents;
using Presentation.Client.Infrastructure.Authentication;
using Presentation.Client.Infrastructure.Managers.BootcampRegistration;
using Presentation.Client.Infrastructure.Managers.Booth;
using Presentation.Client.Infrastructure.Managers.Faq;
using Presentation.Client.Infrastructure.Managers.Form;
using Presentation.Client.Infrastructure.Managers.Identity.Account;
using Presentation.Client.Infrastructure.Managers.Identity.Authentication;
using Presentation.Client.Infrastructure.Managers.Identity.Roles;
using Presentation.Client.Infrastructure.Managers.Identity.Users;
using Presentation.Client.Infrastructure.Managers.Interceptors;
using Presentation.Client.Infrastructure.Managers.Payment;
using Presentation.Client.Infrastructure.Managers.Preferences;
using Shared.Requests.Exhibition.Faq;
using Shared.Resources;
using Shared.Resources.Exhibition;
using Shared.Responses.Exhibition.Faq;
using Shared.Wrapper;
using System;
using System.Net.Http;
using System.Threading.Tasks;
namespace Presentation.Client.Pages.Admin.Faq
{
    [Authorize]
    [Route("/faqs")]
    public class Index : ComponentBase
    {
        [Inject] private IFaqManager _faqManager { get; set; }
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

        /// <summary>
        /// These start as empty objects so the first render passes non-null values to the list;
        /// GetData later replaces data as a whole rather than changing it in place.
        /// </summary>
        private FaqResponse item = new FaqResponse();
        private FaqRequest request = new FaqRequest();
        PaginatedList<FaqResponse> data = new PaginatedList<FaqResponse>();

        /// <summary>
        /// Set by the reference capture at the end of BuildRenderTree; DeleteItem calls Show on it,
        /// so it must be assigned before any delete click is handled.
        /// </summary>
        private Confirm deleteConfirmation { get; set; }
        /// <summary>
        /// Id of the row awaiting confirmation. The dialog's callback carries only a bool, so this
        /// field is what links the row clicked in DeleteItem to the delete done in ConfirmDelete.
        /// </summary>
        private int selectedId { get; set; }

        private ListComponent<FaqResponse>? listComponent;

        /// <summary>
        /// Builds the markup by hand, so each sequence number stands for one fixed position in this
        /// method; the renderer's diff matches frames between renders by these numbers, so they
        /// must stay unique per position when frames are added or removed.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "card card-xl-stretch mb-xl-8");
            builder.OpenElement(2, "div");
            builder.AddAttribute(3, "class", "card-header ");
            builder.AddContent(4, CMSLoc["RecordsList"].Value);
            builder.CloseElement();
            builder.AddMarkupContent(5, "\r\n\t");
            builder.OpenElement(6, "div");
            builder.AddAttribute(7, "class", "card-body");
            builder.OpenComponent<ListComponent<FaqResponse>>(8);
            builder.AddAttribute(9, "Item", item);
            builder.AddAttribute(10, "Data", data);
            // The delegate's parameters are, in order, search text, page number, page size, sort
            // direction and sort column name, which must match GetData's signature for the method
            // group to convert.
            builder.AddAttribute(11, "GetData", new Func<string, int, int, string, string, Task>(GetData));
            // An empty fragment, so the list's filter area renders nothing on this page.
            builder.AddAttribute(12, "FilterContent", (RenderFragment)(toolbar => { }));
            builder.AddAttribute(13, "TableHeader", (RenderFragment)(header =>
            {
                header.OpenElement(14, "tr");
                header.OpenElement(15, "th");
                header.AddAttribute(16, "class", "sort-th");
                header.AddContent(17, NameLoc["Id"].Value);
                header.CloseElement();
                header.AddMarkupContent(18, "\r\n\t\t\t\t\t");
                header.OpenElement(19, "th");
                header.AddAttribute(20, "class", "sort-th");
                header.AddContent(21, NameLoc["Question_Fa"].Value);
                header.CloseElement();
                header.AddMarkupContent(22, "\r\n\t\t\t\t\t");
                header.OpenElement(23, "th");
                header.AddAttribute(24, "class", "sort-th");
                header.AddContent(25, NameLoc["Question_En"].Value);
                header.CloseElement();
                header.AddMarkupContent(26, "\r\n\r\n\t\t\t\t\t");
                header.OpenElement(27, "th");
                header.AddContent(28, CMSLoc["Action"].Value);
                header.CloseElement();
                header.CloseElement();
            }));
            builder.AddAttribute(29, "RowTemplate", (RenderFragment)(rows =>
            {
                // Rows come from the list component's own Data, not from this page's data field,
                // so they show whatever page the list currently holds; while that is null no rows
                // are rendered.
                if (listComponent.Data != null)
                {
                    // Sequence numbers 30 to 51 repeat on every pass of this loop; with no key
                    // set, the diff matches rows by their order.
                    foreach (var faq in listComponent.Data.Items)
                    {
                        rows.OpenElement(30, "tr");
                        rows.OpenElement(31, "td");
                        rows.AddContent(32, faq.Id);
                        rows.CloseElement();
                        rows.AddMarkupContent(33, "\r\n\t\t\t\t\t\t\t");
                        rows.OpenElement(34, "td");
                        rows.AddContent(35, faq.Question_Fa);
                        rows.CloseElement();
                        rows.AddMarkupContent(36, "\r\n\t\t\t\t\t\t\t");
                        rows.OpenElement(37, "td");
                        rows.AddContent(38, faq.Question_En);
                        rows.CloseElement();
                        rows.AddMarkupContent(39, "\r\n\t\t\t\t\t\t\t");
                        rows.OpenElement(40, "td");
                        rows.OpenElement(41, "a");
                        rows.AddAttribute(42, "class", "btn btn-warning  btn-icon  mb-2");
                        // The edit target is built by concatenation, so a row with Id 7 links to
                        // /faq/edit/7.
                        rows.AddAttribute(43, "href", "/faq/edit/" + faq.Id.ToString());
                        rows.AddAttribute(44, "title", CMSLoc["Edit"].Value);
                        rows.AddMarkupContent(45, "<i class=\"fa fa-pencil\"></i>");
                        rows.CloseElement();
                        rows.AddMarkupContent(46, "\r\n\t\t\t\t\t\t\t\t");
                        rows.OpenElement(47, "a");
                        rows.AddAttribute(48, "class", "btn btn-danger  btn-icon  mb-2");
                        // The lambda captures the loop variable faq, which is a fresh variable on
                        // each pass of a foreach, so each button passes its own row's Id; clicking
                        // delete on the row with Id 7 calls DeleteItem(7).
                        rows.AddAttribute(49, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => DeleteItem(faq.Id)));
                        rows.AddAttribute(50, "title", CMSLoc["Delete"].Value);
                        rows.AddMarkupContent(51, "<i class=\"fa fa-trash\"></i>");
                        rows.CloseElement();
                        rows.CloseElement();
                        rows.CloseElement();
                    }
                }
            }));
            // Keeps a reference to the rendered list so the row template can read its Data and
            // ConfirmDelete can call RefreshData.
            builder.AddComponentReferenceCapture(52, value => listComponent = (ListComponent<FaqResponse>)value);
            builder.CloseComponent();
            builder.CloseElement();
            builder.CloseElement();
            builder.AddMarkupContent(53, "\r\n\r\n");
            builder.OpenComponent<Confirm>(54);
            // Created with this component as receiver, so after ConfirmDelete finishes this page
            // is re-rendered.
            builder.AddAttribute(55, "ConfirmationChanged", EventCallback.Factory.Create<bool>(this, ConfirmDelete));
            builder.AddAttribute(56, "ConfirmationTitle", CMSLoc["Confirm delete"].Value);
            builder.AddAttribute(57, "ConfirmationMessage", CMSLoc["Are you sure you want to delete?"].Value);
            builder.AddComponentReferenceCapture(58, value => deleteConfirmation = (Confirm)value);
            builder.CloseComponent();
        }

        /// <summary>
        /// Forwards the page number, page size and search text to the FAQ manager. On failure the
        /// method returns quietly and the previously shown page stays in place.
        /// </summary>
        private async Task GetData(string search, int curPage, int pageSize, string sortDir, string sortColumnName)
        {
            var response = await _faqManager.GetAllAsync(curPage, pageSize, search);
            if (response.Succeeded)
            {
                data = response.Data;
                // Needed because replacing the field alone does not re-render; the new render
                // passes the new page to the list as its Data parameter.
                StateHasChanged();
            }
        }

        /// <summary>
        /// First half of a two-step delete: it only records the Id and opens the dialog, and
        /// nothing is deleted until the dialog reports a confirmed answer.
        /// </summary>
        protected void DeleteItem(int Id)
        {
            selectedId = Id;
            deleteConfirmation.Show();
        }

        /// <summary>
        /// A false answer does nothing and leaves selectedId as it was; the next DeleteItem
        /// overwrites it anyway.
        /// </summary>
        protected async Task ConfirmDelete(bool deleteConfirmed)
        {
            if (deleteConfirmed)
            {
                var response = await _faqManager.DeleteAsync(selectedId);
                // Only a successful delete refreshes the list; a failed delete leaves the table
                // unchanged and shows no message.
                if (response.Succeeded)
                {
                    await listComponent.RefreshData();
                }
            }
        }
    }
}

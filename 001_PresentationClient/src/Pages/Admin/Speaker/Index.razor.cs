/*
 * Shows an authorized admin page at "/speakers" that lists speakers in a paged table, with an edit
 * link and a delete button on each row. The render tree is built by hand. It holds a card that
 * hosts a ListComponent, which gets the page's header and row fragments and a GetData callback,
 * followed by a Confirm dialog. ListComponent calls GetData to load a page through the speaker
 * manager, and the row fragment reads the loaded items back from the captured list component.
 * Deleting takes two steps: DeleteItem records the id and opens the dialog, then ConfirmDelete
 * removes the record and asks the list to reload.
 */
using System;
using System.Net.Http;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.Extensions.Localization;
using Presentation.Client.Components.CrudComponents;
using Presentation.Client.Infrastructure.Authentication;
using Presentation.Client.Infrastructure.Managers.BootcampRegistration;
using Presentation.Client.Infrastructure.Managers.Booth;
using Presentation.Client.Infrastructure.Managers.Form;
using Presentation.Client.Infrastructure.Managers.Identity.Account;
using Presentation.Client.Infrastructure.Managers.Identity.Authentication;
using Presentation.Client.Infrastructure.Managers.Identity.Roles;
using Presentation.Client.Infrastructure.Managers.Identity.Users;
using Presentation.Client.Infrastructure.Managers.Interceptors;
using Presentation.Client.Infrastructure.Managers.Payment;
using Presentation.Client.Infrastructure.Managers.Preferences;
using Shared.Resources;
using Shared.Resources.Exhibition;
using Microsoft.JSInterop;
using Blazored.LocalStorage;
using Shared.Responses.Exhibition.Speaker;
using Shared.Wrapper;

namespace Presentation.Client.Pages.Admin.Speaker
{
    [Authorize]
    [Route("/speakers")]
    public class Index : ComponentBase
    {
        /// <summary>
        /// Assigned by the reference capture at sequence 18 in BuildRenderTree. It stays null until
        /// the page has rendered once, and DeleteItem calls Show on it.
        /// </summary>
        private Confirm deleteConfirmation { get; set; }
        /// <summary>
        /// Holds the id chosen in DeleteItem until ConfirmDelete runs. It is a single field, so a
        /// second click before confirming replaces the first id.
        /// </summary>
        private int selectedId { get; set; }
        /// <summary>
        /// Captured at sequence 13. RenderTableRows reads rows from this component's Data rather
        /// than from the page's own data field.
        /// </summary>
        protected ListComponent<SpeakerResponse> listComponent;
        SpeakerResponse item = new();
        /// <summary>
        /// Starts as an empty list and is handed to ListComponent as its Data parameter on each
        /// render. GetData replaces it when a fetch succeeds.
        /// </summary>
        PaginatedList<SpeakerResponse> data = new PaginatedList<SpeakerResponse>();

        /// <summary>
        /// Sequence numbers are fixed literals that are unique within this method, so Blazor can
        /// match elements between renders when diffing.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "card card-xl-stretch mb-xl-8");

            builder.OpenElement(2, "div");
            builder.AddAttribute(3, "class", "card-header ");
            builder.AddContent(4, CMSLoc["RecordsList"].Value);
            builder.CloseElement();

            builder.OpenElement(5, "div");
            builder.AddAttribute(6, "class", "card-body");
            builder.OpenComponent<ListComponent<SpeakerResponse>>(7);
            builder.AddAttribute(8, "Item", item);
            builder.AddAttribute(9, "Data", data);
            // The delegate's parameter order must match GetData: search, page, page size, sort
            // direction, sort column.
            builder.AddAttribute(10, "GetData", new Func<string, int, int, string, string, Task>(GetData));
            builder.AddAttribute(11, "TableHeader", (RenderFragment)RenderTableHeader);
            builder.AddAttribute(12, "RowTemplate", (RenderFragment)RenderTableRows);
            builder.AddComponentReferenceCapture(13, value => listComponent = (ListComponent<SpeakerResponse>)value);
            builder.CloseComponent();
            builder.CloseElement();

            builder.CloseElement();

            builder.OpenComponent<Confirm>(14);
            // Creating the callback with this as receiver means the page re-renders after
            // ConfirmDelete completes.
            builder.AddAttribute(15, "ConfirmationChanged", EventCallback.Factory.Create<bool>(this, ConfirmDelete));
            builder.AddAttribute(16, "ConfirmationTitle", CMSLoc["Confirm delete"].Value);
            builder.AddAttribute(17, "ConfirmationMessage", CMSLoc["Are you sure you want to delete?"].Value);
            builder.AddComponentReferenceCapture(18, value => deleteConfirmation = (Confirm)value);
            builder.CloseComponent();
        }

        private void RenderTableHeader(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "tr");

            builder.OpenElement(1, "th");
            builder.AddAttribute(2, "class", "sort-th");
            builder.AddContent(3, NameLoc["Id"].Value);
            builder.CloseElement();

            builder.OpenElement(4, "th");
            builder.AddAttribute(5, "class", "sort-th");
            builder.AddContent(6, NameLoc["Name_Fa"].Value);
            builder.CloseElement();

            builder.OpenElement(7, "th");
            builder.AddAttribute(8, "class", "sort-th");
            builder.AddContent(9, NameLoc["Name_En"].Value);
            builder.CloseElement();

            builder.OpenElement(10, "th");
            builder.AddContent(11, CMSLoc["Action"].Value);
            builder.CloseElement();

            builder.CloseElement();
        }

        /// <summary>
        /// Called by ListComponent as its RowTemplate. If the list has no Data yet, it adds
        /// nothing, so the table body stays empty.
        /// </summary>
        private void RenderTableRows(RenderTreeBuilder builder)
        {
            if (listComponent.Data == null)
            {
                return;
            }

            // Each iteration reuses sequence numbers 0 to 17. No key is set, so rows are diffed by
            // position.
            foreach (var speaker in listComponent.Data.Items)
            {
                builder.OpenElement(0, "tr");

                builder.OpenElement(1, "td");
                builder.AddContent(2, speaker.Id);
                builder.CloseElement();

                builder.OpenElement(3, "td");
                builder.AddContent(4, speaker.FullName_Fa);
                builder.CloseElement();

                builder.OpenElement(5, "td");
                builder.AddContent(6, speaker.FullName_En);
                builder.CloseElement();

                builder.OpenElement(7, "td");

                builder.OpenElement(8, "a");
                builder.AddAttribute(9, "class", "btn btn-warning  btn-icon  mb-2");
                // The edit URL is built from the id, so a speaker with Id 7 links to
                // "/speaker/edit/7".
                builder.AddAttribute(10, "href", "/speaker/edit/" + speaker.Id.ToString());
                builder.AddAttribute(11, "title", CMSLoc["Edit"].Value);
                builder.AddMarkupContent(12, "<i class=\"fa fa-pencil\"></i>");
                builder.CloseElement();

                builder.OpenElement(13, "a");
                builder.AddAttribute(14, "class", "btn btn-danger  btn-icon  mb-2");
                // The lambda captures this iteration's speaker, because a foreach variable is
                // fresh on each pass. Each button therefore passes its own row's id.
                builder.AddAttribute(15, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => DeleteItem(speaker.Id)));
                builder.AddAttribute(16, "title", CMSLoc["Delete"].Value);
                builder.AddMarkupContent(17, "<i class=\"fa fa-trash\"></i>");
                builder.CloseElement();

                builder.CloseElement();

                builder.CloseElement();
            }
        }

        /// <summary>
        /// Forwards the page number, page size and search text to the speaker manager. If the call
        /// fails, the previous data stays in place and no re-render is requested.
        /// </summary>
        async Task GetData(string search, int curPage, int pageSize, string sortDir, string sortColumnName)
        {
            var response = await _speakerManager.GetAllAsync(curPage, pageSize, search);
            if (response.Succeeded)
            {
                data = response.Data;
                // Needed because data is a field, not a parameter. Without this call, the new page
                // would not reach ListComponent until something else triggered a render.
                StateHasChanged();
            }
        }

        /// <summary>
        /// The id is stored before the dialog opens, because the dialog's callback receives only a
        /// bool and must read the id from selectedId.
        /// </summary>
        protected void DeleteItem(int Id)
        {
            selectedId = Id;
            deleteConfirmation.Show();
        }

        /// <summary>
        /// Runs when the Confirm dialog reports a choice. A false answer does nothing. A failed
        /// delete leaves the list as it was and shows no message.
        /// </summary>
        protected async Task ConfirmDelete(bool deleteConfirmed)
        {
            if (deleteConfirmed)
            {
                var response = await _speakerManager.DeleteAsync(selectedId);
                if (response.Succeeded)
                {
                    // Asks the list component to reload, which goes back through GetData. That way
                    // the removed row disappears and paging stays consistent.
                    await listComponent.RefreshData();
                }
            }
        }
        /// <summary>
        /// Supplies the paged fetch and the delete used by GetData and ConfirmDelete.
        /// </summary>
        [Inject]
        private ISpeakerManager _speakerManager { get; set; }
        [Inject]
        private IBootcampRegistrationManager _bootcampRegistrationManager { get; set; }
        [Inject]
        private IPaymentManager _paymentManager { get; set; }
        [Inject]
        private IBoothManager _boothManager { get; set; }
        [Inject]
        private IFormManager _formManager { get; set; }
        [Inject]
        private IUserManager _userManager { get; set; }
        [Inject]
        private IRoleManager _roleManager { get; set; }
        [Inject]
        private PreferenceManager _preferenceManager { get; set; }
        [Inject]
        private IHttpInterceptorManager _interceptor { get; set; }
        [Inject]
        private HttpClient _httpClient { get; set; }
        [Inject]
        private IAuthorizationService _authorizationService { get; set; }
        [Inject]
        private BlazorHeroStateProvider _stateProvider { get; set; }
        [Inject]
        private ILocalStorageService _localStorage { get; set; }
        [Inject]
        private NavigationManager _navigationManager { get; set; }
        [Inject]
        private IAccountManager _accountManager { get; set; }
        [Inject]
        private IAuthenticationManager _authenticationManager { get; set; }
        [Inject]
        private IStringLocalizer<MenuResource> MenuLoc { get; set; }
        [Inject]
        private IStringLocalizer<ErrorMessageResource> ErrorLoc { get; set; }
        [Inject]
        private IStringLocalizer<BoothResource> BoothLoc { get; set; }
        [Inject]
        private IStringLocalizer<DisplayNameResource> NameLoc { get; set; }
        /// <summary>
        /// Provides the card title, the action labels and the dialog text. NameLoc provides the
        /// column headings.
        /// </summary>
        [Inject]
        private IStringLocalizer<CMSResource> CMSLoc { get; set; }
        [Inject]
        private IJSRuntime JS { get; set; }

    }
}

/*
 * Renders an authorized admin page at /sponsors that shows sponsors in a paged table, with an edit
 * link and a delete button on each row. The page passes a ListComponent the Item and Data values,
 * the GetData callback and two render fragments for the table header and rows. GetData asks the
 * sponsor manager for one page, stores it and rerenders. A row's delete button saves that row's id
 * in selectedId and opens the Confirm dialog. When the dialog reports true, ConfirmDelete deletes
 * that id and tells the list component to reload.
 */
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
using Presentation.Client.Infrastructure.Managers.Form;
using Presentation.Client.Infrastructure.Managers.Identity.Account;
using Presentation.Client.Infrastructure.Managers.Identity.Authentication;
using Presentation.Client.Infrastructure.Managers.Identity.Roles;
using Presentation.Client.Infrastructure.Managers.Identity.Users;
using Presentation.Client.Infrastructure.Managers.Payment;
using Presentation.Client.Infrastructure.Managers.Preferences;
using Presentation.Client.Infrastructure.Managers.Sponsor;
using Shared.Requests.Exhibition;
using Shared.Resources;
using Shared.Resources.Exhibition;
using Shared.Responses.Exhibition.Sponsor;
using Shared.Wrapper;
namespace Presentation.Client.Pages.Admin.Sponsor
{
    [Route("/sponsors")]
    [Authorize]
    public class Index : ComponentBase
    {
        /// <summary>
        /// The sponsor manager supplies the paging and delete calls used below.
        /// </summary>
        [Inject] private ISponsorManager _sponsorManager { get; set; }
        [Inject] private IBootcampRegistrationManager _bootcampRegistrationManager { get; set; }
        [Inject] private IPaymentManager _paymentManager { get; set; }
        [Inject] private IBoothManager _boothManager { get; set; }
        [Inject] private IFormManager _formManager { get; set; }
        [Inject] private IUserManager _userManager { get; set; }
        [Inject] private IRoleManager _roleManager { get; set; }
        [Inject] private PreferenceManager _preferenceManager { get; set; }
        [Inject] private Presentation.Client.Infrastructure.Managers.Interceptors.IHttpInterceptorManager _interceptor { get; set; }
        [Inject] private HttpClient _httpClient { get; set; }
        [Inject] private IAuthorizationService _authorizationService { get; set; }
        [Inject] private BlazorHeroStateProvider _stateProvider { get; set; }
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
        /// Both objects are handed to the list component as its Item and Data parameters; data
        /// starts as an empty list and is replaced by each successful GetData.
        /// </summary>
        SponsorResponse item = new SponsorResponse();
        PaginatedList<SponsorResponse> data = new PaginatedList<SponsorResponse>();

        /// <summary>
        /// Set by the reference capture in BuildRenderTree; BuildTableRows reads its Data and
        /// ConfirmDelete calls its RefreshData.
        /// </summary>
        ListComponent<SponsorResponse> listComponent;
        private Confirm deleteConfirmation { get; set; }
        /// <summary>
        /// Holds the id chosen in DeleteItem until the dialog answers, so a later click replaces
        /// the id before it is deleted.
        /// </summary>
        private int selectedId { get; set; }

        /// <summary>
        /// Sequence numbers are fixed literals because the Blazor diff matches render frames by
        /// them, so each must stay unique within this builder and unchanged between renders.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "card card-xl-stretch mb-xl-8");

            builder.OpenElement(2, "div");
            builder.AddAttribute(3, "class", "card-header ");
            builder.AddContent(4, (string)CMSLoc["RecordsList"]);
            builder.CloseElement();

            builder.OpenElement(5, "div");
            builder.AddAttribute(6, "class", "card-body");
            builder.OpenComponent<ListComponent<SponsorResponse>>(7);
            builder.AddAttribute(8, "Item", item);
            builder.AddAttribute(9, "Data", data);
            // The delegate's parameter order is search, current page, page size, sort direction
            // and sort column name, matching GetData.
            builder.AddAttribute(10, "GetData", new Func<string, int, int, string, string, Task>(GetData));
            builder.AddAttribute(11, "TableHeader", (RenderFragment)BuildTableHeader);
            builder.AddAttribute(12, "RowTemplate", (RenderFragment)BuildTableRows);
            // Stores the list component instance so the row template and the delete flow can reach
            // it.
            builder.AddComponentReferenceCapture(13, component => listComponent = (ListComponent<SponsorResponse>)component);
            builder.CloseComponent();
            builder.CloseElement();

            builder.CloseElement();

            // The dialog sits outside the card div and stays hidden until DeleteItem calls Show.
            builder.OpenComponent<Confirm>(14);
            builder.AddAttribute(15, "ConfirmationChanged", EventCallback.Factory.Create<bool>(this, ConfirmDelete));
            builder.AddAttribute(16, "ConfirmationTitle", (string)CMSLoc["Confirm delete"]);
            builder.AddAttribute(17, "ConfirmationMessage", (string)CMSLoc["Are you sure you want to delete?"]);
            builder.AddComponentReferenceCapture(18, component => deleteConfirmation = (Confirm)component);
            builder.CloseComponent();
        }

        /// <summary>
        /// Builds one header row with three columns: id, Persian-name key Name_Fa, and actions;
        /// only the first two get the sort-th class.
        /// </summary>
        private void BuildTableHeader(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "tr");

            builder.OpenElement(1, "th");
            builder.AddAttribute(2, "class", "sort-th");
            builder.AddContent(3, (string)NameLoc["Id"]);
            builder.CloseElement();

            builder.OpenElement(4, "th");
            builder.AddAttribute(5, "class", "sort-th");
            builder.AddContent(6, (string)NameLoc["Name_Fa"]);
            builder.CloseElement();

            builder.OpenElement(7, "th");
            builder.AddContent(8, (string)CMSLoc["Action"]);
            builder.CloseElement();

            builder.CloseElement();
        }

        private void BuildTableRows(RenderTreeBuilder builder)
        {
            // Leaves the body empty when the list component has no data yet.
            if (listComponent.Data == null)
            {
                return;
            }

            // Sequence numbers repeat on every pass of the loop; without keys, rows are matched by
            // position when the list changes.
            foreach (var sponsor in listComponent.Data.Items)
            {
                builder.OpenElement(0, "tr");

                builder.OpenElement(1, "td");
                builder.AddContent(2, sponsor.Id);
                builder.CloseElement();

                builder.OpenElement(3, "td");
                builder.AddContent(4, sponsor.Name_Fa);
                builder.CloseElement();

                builder.OpenElement(5, "td");

                builder.OpenElement(6, "a");
                builder.AddAttribute(7, "class", "btn btn-warning  btn-icon  mb-2");
                // For a sponsor with Id 7 this links to "/sponsor/edit/7".
                builder.AddAttribute(8, "href", "/sponsor/edit/" + sponsor.Id);
                builder.AddAttribute(9, "title", (string)CMSLoc["Edit"]);
                builder.AddMarkupContent(10, "<i class=\"fa fa-pencil\"></i>");
                builder.CloseElement();

                builder.OpenElement(11, "a");
                builder.AddAttribute(12, "class", "btn btn-danger  btn-icon  mb-2");
                // Since C# 5 the foreach variable is fresh on each pass, so each button's lambda
                // keeps its own row's Id.
                builder.AddAttribute(13, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => DeleteItem(sponsor.Id)));
                builder.AddAttribute(14, "title", (string)CMSLoc["Delete"]);
                builder.AddMarkupContent(15, "<i class=\"fa fa-trash\"></i>");
                builder.CloseElement();

                builder.CloseElement();

                builder.CloseElement();
            }
        }
        
        /// <summary>
        /// Sends only curPage and pageSize to GetAllAsync; on success it replaces data and calls
        /// StateHasChanged so the new list is passed down, while on failure data stays as it was.
        /// </summary>
        private async Task GetData(string search, int curPage, int pageSize, string sortDir, string sortColumnName)
        {
            var result = await _sponsorManager.GetAllAsync(curPage, pageSize);
            if (result.Succeeded)
            {
                data = result.Data;
                StateHasChanged();
            }
        }
        /// <summary>
        /// Deletes nothing here; it records the id and opens the confirmation dialog.
        /// </summary>
        protected void DeleteItem(int Id)
        {
            selectedId = Id;
            deleteConfirmation.Show();
        }

        /// <summary>
        /// A false answer does nothing; a failed delete also leaves the list as it was, and only a
        /// successful delete reloads it through RefreshData.
        /// </summary>
        protected async Task ConfirmDelete(bool deleteConfirmed)
        {
            if (deleteConfirmed)
            {
                var response = await _sponsorManager.DeleteAsync(selectedId);
                if (response.Succeeded)
                {
                    await listComponent.RefreshData();
                }
            }
        }
    }




}

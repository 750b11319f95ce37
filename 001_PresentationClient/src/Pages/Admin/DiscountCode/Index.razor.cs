/*
 * Renders an authorized admin page that lists discount codes in a paged table, with filter inputs
 * and a confirmed delete action, building its markup by hand with RenderTreeBuilder. The embedded
 * ListComponent calls GetData with paging values, and GetData adds the current filter values from
 * the request object before querying the discount code manager. Rows are drawn from the list
 * component's own Data. Deleting takes two steps: DeleteItem stores the id and opens the Confirm
 * dialog, then ConfirmDelete deletes that stored id and asks the list to reload.
 */
using System;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.Extensions.Localization;
using Presentation.Client.Components.CrudComponents;
using Presentation.Client.Infrastructure.Authentication;
using Presentation.Client.Infrastructure.Managers.Interceptors;
using Presentation.Client.Infrastructure.Managers.Preferences;
using Presentation.Client.Infrastructure.Managers.Identity.Account;
using Presentation.Client.Infrastructure.Managers.Identity.Authentication;
using Presentation.Client.Infrastructure.Managers.Identity.Roles;
using Presentation.Client.Infrastructure.Managers.Identity.Users;
using Presentation.Client.Infrastructure.Managers.Payment;
using Shared.Wrapper;
using Presentation.Client.Infrastructure.Managers.BootcampRegistration;
using Shared.Resources;
using Shared.Resources.Exhibition;
using Presentation.Client.Infrastructure.Managers.Form;
using Presentation.Client.Infrastructure.Managers.Booth;
using Blazored.LocalStorage;
using System.Net.Http;
using Microsoft.Extensions.Configuration;
using Microsoft.JSInterop;
using Shared.Responses.Exhibition.DiscountCode;

namespace Presentation.Client.Pages.Admin.DiscountCode;

/// <summary>
/// The Authorize attribute keeps unauthenticated users from rendering this page at /discountCodes.
/// </summary>
[Authorize]
[Route("/discountCodes")]
public class Index : ComponentBase
{
    [Inject] private IDiscountCodeManager _discountCodeManager { get; set; } = null!;
    [Inject] private IBootcampRegistrationManager _bootcampRegistrationManager { get; set; } = null!;
    [Inject] private IPaymentManager _paymentManager { get; set; } = null!;
    [Inject] private IBoothManager _boothManager { get; set; } = null!;
    [Inject] private IFormManager _formManager { get; set; } = null!;
    [Inject] private IUserManager _userManager { get; set; } = null!;
    [Inject] private IRoleManager _roleManager { get; set; } = null!;
    [Inject] private PreferenceManager _preferenceManager { get; set; } = null!;
    [Inject] private IHttpInterceptorManager _interceptor { get; set; } = null!;
    [Inject] private HttpClient _httpClient { get; set; } = default!;
    [Inject] private IAuthorizationService _authorizationService { get; set; } = default!;
    [Inject] private BlazorHeroStateProvider _stateProvider { get; set; } = default!;
    [Inject] private ILocalStorageService _localStorage { get; set; } = default!;
    [Inject] private NavigationManager _navigationManager { get; set; } = default!;
    [Inject] private IAccountManager _accountManager { get; set; } = default!;
    [Inject] private IAuthenticationManager _authenticationManager { get; set; } = default!;
    [Inject] private IStringLocalizer<MenuResource> MenuLoc { get; set; } = null!;
    [Inject] private IStringLocalizer<ErrorMessageResource> ErrorLoc { get; set; } = null!;
    [Inject] private IStringLocalizer<BoothResource> BoothLoc { get; set; } = null!;
    [Inject] private IStringLocalizer<DisplayNameResource> NameLoc { get; set; } = null!;
    [Inject] private IStringLocalizer<CMSResource> CMSLoc { get; set; } = null!;
    [Inject] private IJSRuntime JS { get; set; } = null!;
    /// <summary>
    /// Set through the reference capture in BuildRenderTree, so it is null until the list component
    /// has been created; BuildRows reads its Data.
    /// </summary>
    private ListComponent<GetAllDiscountCodeResponse> listComponent;
    private GetAllDiscountCodeResponse item = new();
    /// <summary>
    /// Holds the filter values that BuildFilters binds to the inputs; GetData reads them on every
    /// fetch, so a filter change only takes effect on the next fetch.
    /// </summary>
    private GetAllDiscountRequest request = new();

    /// <summary>
    /// Replaced only after a successful fetch and passed to the list component as its Data
    /// parameter.
    /// </summary>
    private PaginatedList<GetAllDiscountCodeResponse> data = new();

    /// <summary>
    /// Captured from the Confirm component rendered below the card; DeleteItem calls Show on it.
    /// </summary>
    private Confirm? deleteConfirmation { get; set; }
    /// <summary>
    /// Carries the row id from DeleteItem to ConfirmDelete; ConfirmDelete acts on whichever id was
    /// stored last.
    /// </summary>
    private int selectedId { get; set; }

    /// <summary>
    /// The sequence numbers are fixed constants so the renderer can match frames between renders;
    /// the Confirm dialog sits outside the card as a sibling.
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
        builder.OpenComponent<ListComponent<GetAllDiscountCodeResponse>>(7);
        builder.AddAttribute(8, "Item", item);
        builder.AddAttribute(9, "Data", data);
        // The delegate's parameters are, in order, the search text, current page, page size, sort
        // direction and sort column, and they must match what ListComponent invokes.
        builder.AddAttribute(10, "GetData", new Func<string, int, int, string, string, Task>(GetData));
        builder.AddAttribute(11, "FilterContent", (RenderFragment)BuildFilters);
        builder.AddAttribute(12, "TableHeader", (RenderFragment)BuildHeader);
        builder.AddAttribute(13, "RowTemplate", (RenderFragment)BuildRows);
        // The reference is assigned once the child exists, which is what makes listComponent
        // usable from the row template and from ConfirmDelete.
        builder.AddComponentReferenceCapture(14, value => listComponent = (ListComponent<GetAllDiscountCodeResponse>)value);
        builder.CloseComponent();
        builder.CloseElement();

        builder.CloseElement();

        builder.OpenComponent<Confirm>(15);
        // Creating the callback with this as receiver makes the page re-render after ConfirmDelete
        // finishes.
        builder.AddAttribute(16, "ConfirmationChanged", EventCallback.Factory.Create<bool>(this, new Func<bool, Task>(ConfirmDelete)));
        builder.AddAttribute(17, "ConfirmationTitle", (string)CMSLoc["Confirm delete"]);
        builder.AddAttribute(18, "ConfirmationMessage", (string)CMSLoc["Are you sure you want to delete?"]);
        builder.AddComponentReferenceCapture(19, value => deleteConfirmation = (Confirm)value);
        builder.CloseComponent();
    }

    /// <summary>
    /// Each control is bound two ways with CreateBinder on onchange, so request updates when the
    /// value is committed, not on each keystroke, and no fetch is started here.
    /// </summary>
    private void BuildFilters(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "class", "col-md-2 mb-2");
        builder.OpenElement(2, "input");
        builder.AddAttribute(3, "placeholder", "کد تخفیف");
        builder.AddAttribute(4, "class", "form-control");
        builder.AddAttribute(5, "type", "text");
        builder.AddAttribute(6, "autocomplete", "off");
        builder.AddAttribute(7, "value", BindConverter.FormatValue(request.Code));
        builder.AddAttribute(8, "onchange", EventCallback.Factory.CreateBinder(this, (string value) => request.Code = value, request.Code));
        // Marks value as the attribute the onchange event updates, so the renderer keeps the
        // browser's current text in step with request.Code.
        builder.SetUpdatesAttributeName("value");
        builder.CloseElement();
        builder.CloseElement();

        builder.OpenElement(9, "div");
        builder.AddAttribute(10, "class", "col-md-2 mb-2");
        builder.OpenElement(11, "select");
        builder.AddAttribute(12, "class", "form-control");
        // The select is bound to a string property, so choosing the options below stores the
        // literal strings "true" or "false" in request.HasCapacity.
        builder.AddAttribute(13, "value", BindConverter.FormatValue(request.HasCapacity));
        builder.AddAttribute(14, "onchange", EventCallback.Factory.CreateBinder(this, (string value) => request.HasCapacity = value, request.HasCapacity));
        builder.SetUpdatesAttributeName("value");
        builder.OpenElement(15, "option");
        builder.AddContent(16, "ظرفیت دارد؟");
        builder.CloseElement();
        builder.OpenElement(17, "option");
        builder.AddAttribute(18, "value", "true");
        builder.AddContent(19, "بله");
        builder.CloseElement();
        builder.OpenElement(20, "option");
        builder.AddAttribute(21, "value", "false");
        builder.AddContent(22, "خیر");
        builder.CloseElement();
        builder.CloseElement();
        builder.CloseElement();

        builder.OpenElement(23, "div");
        builder.AddAttribute(24, "class", "col-md-2 mb-2");
        builder.OpenElement(25, "input");
        builder.AddAttribute(26, "placeholder", "درصد");
        builder.AddAttribute(27, "class", "form-control");
        builder.AddAttribute(28, "type", "text");
        builder.AddAttribute(29, "autocomplete", "off");
        builder.AddAttribute(30, "value", BindConverter.FormatValue(request.Percent));
        builder.AddAttribute(31, "onchange", EventCallback.Factory.CreateBinder(this, (string value) => request.Percent = value, request.Percent));
        builder.SetUpdatesAttributeName("value");
        builder.CloseElement();
        builder.CloseElement();
    }

    /// <summary>
    /// Five header cells (id, name, code, percent, actions), whose order must match the cells
    /// produced in BuildRows.
    /// </summary>
    private void BuildHeader(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "tr");

        builder.OpenElement(1, "th");
        builder.AddAttribute(2, "class", "sort-th");
        builder.AddContent(3, (string)NameLoc["Id"]);
        builder.CloseElement();

        builder.OpenElement(4, "th");
        builder.AddAttribute(5, "class", "sort-th");
        builder.AddContent(6, (string)BoothLoc["Name"]);
        builder.CloseElement();

        builder.OpenElement(7, "th");
        builder.AddAttribute(8, "class", "sort-th");
        builder.AddContent(9, (string)BoothLoc["Code"]);
        builder.CloseElement();

        builder.OpenElement(10, "th");
        builder.AddAttribute(11, "class", "sort-th");
        builder.AddContent(12, (string)BoothLoc["Percent"]);
        builder.CloseElement();

        builder.OpenElement(13, "th");
        builder.AddContent(14, (string)CMSLoc["Action"]);
        builder.CloseElement();

        builder.CloseElement();
    }

    /// <summary>
    /// Reads rows from the list component's Data rather than from the page's data field, and
    /// renders nothing while that is null.
    /// </summary>
    private void BuildRows(RenderTreeBuilder builder)
    {
        if (listComponent.Data == null)
            return;

        foreach (var row in listComponent.Data.Items)
        {
            // Reusing the same sequence numbers on every loop pass is the normal Blazor pattern;
            // the rows are diffed by position because no key is set.
            builder.OpenElement(0, "tr");

            builder.OpenElement(1, "td");
            builder.AddContent(2, row.Id);
            builder.CloseElement();

            builder.OpenElement(3, "td");
            builder.AddContent(4, row.Name);
            builder.CloseElement();

            builder.OpenElement(5, "td");
            builder.AddContent(6, row.Code);
            builder.CloseElement();

            builder.OpenElement(7, "td");
            builder.AddContent(8, row.Percent);
            builder.CloseElement();

            builder.OpenElement(9, "td");
            builder.OpenElement(10, "a");
            builder.AddAttribute(11, "class", "btn btn-warning  btn-icon  mb-2");
            // Builds the edit link from the row id, for example id 7 gives /discountCode/edit/7.
            builder.AddAttribute(12, "href", "/discountCode/edit/" + row.Id);
            builder.AddAttribute(13, "title", (string)CMSLoc["Edit"]);
            builder.AddMarkupContent(14, "<i class=\"fa fa-pencil\"></i>");
            builder.CloseElement();
            builder.OpenElement(15, "a");
            builder.AddAttribute(16, "class", "btn btn-danger  btn-icon  mb-2");
            // The foreach variable is new on each pass, so every delete button captures its own
            // row's id.
            builder.AddAttribute(17, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => DeleteItem(row.Id)));
            builder.AddAttribute(18, "title", (string)CMSLoc["Delete"]);
            builder.AddMarkupContent(19, "<i class=\"fa fa-trash\"></i>");
            builder.CloseElement();
            builder.CloseElement();

            builder.CloseElement();
        }
    }

    /// <summary>
    /// Passes the page, page size and search text through along with the three filter strings; the
    /// sort direction and sort column are accepted but not forwarded. On a failed result the
    /// previous data stays shown.
    /// </summary>
    private async Task GetData(string search, int curPage, int pageSize, string sortDir, string sortColumnName)
    {
        var data = await _discountCodeManager.GetAllAsync(curPage, pageSize, search, request.Code, request.HasCapacity,request.Percent);
        if (data.Succeeded)
        {
            this.data = data.Data;
            // Triggers a re-render so the new page of results flows into the list component's Data
            // parameter.
            StateHasChanged();
        }
    }
    /// <summary>
    /// Deletes nothing itself: it only remembers the id and opens the confirmation dialog.
    /// </summary>
    protected void DeleteItem(int Id)
    {
        selectedId = Id;
        deleteConfirmation.Show();
    }
    /// <summary>
    /// Does nothing when the dialog is declined or the delete fails; on success it asks the list
    /// component to reload its data.
    /// </summary>
    protected async Task ConfirmDelete(bool deleteConfirmed)
    {
        if (deleteConfirmed)
        {
            var result = await _discountCodeManager.DeleteAsync(selectedId);
            if (result.Succeeded)
            {
                await listComponent.RefreshData();
                return;
            }
        }
    }

    /// <summary>
    /// Filter model whose fields are all strings, sent to the manager exactly as typed or selected,
    /// with no parsing or validation.
    /// </summary>
    public class GetAllDiscountRequest
    {
        public string Name { get; set; }
        public string Code { get; set; }
        public string HasCapacity { get; set; }
        public string Percent { get; set; }
    }
}

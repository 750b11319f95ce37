/*
 * Lists the rooms of one meeting hall, chosen by the route's hallId, in a paged table with edit
 * links and delete buttons. ListComponent drives paging by calling GetData, which fetches a page
 * through the meeting hall room manager and stores it in data. The row template then reads the
 * rows back through the captured listComponent reference. Clicking a delete button records that
 * row's Id in selectedId and opens the Confirm dialog, whose callback deletes that Id and asks the
 * list to refresh. DeleteItem must run before ConfirmDelete, since the confirmation delivers only
 * a bool and not the Id.
 */
using System.Linq.Expressions;
using AutoMapper;
using Blazored.LocalStorage;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.Extensions.Localization;
using Microsoft.JSInterop;
using Newtonsoft.Json;
using Presentation.Client.Components.CrudComponents;
using Presentation.Client.Components.FormInputs;
using Presentation.Client.Infrastructure.Authentication;
using Presentation.Client.Infrastructure.Mappings;
using Presentation.Client.Infrastructure.Managers.Booth;
using Presentation.Client.Infrastructure.Managers.BootcampRegistration;
using Presentation.Client.Infrastructure.Managers.Form;
using Presentation.Client.Infrastructure.Managers.Identity.Account;
using Presentation.Client.Infrastructure.Managers.Identity.Authentication;
using Presentation.Client.Infrastructure.Managers.Identity.Roles;
using Presentation.Client.Infrastructure.Managers.Identity.Users;
using Presentation.Client.Infrastructure.Managers.Interceptors;
using Presentation.Client.Infrastructure.Managers.MeetingHallRoom;
using Presentation.Client.Infrastructure.Managers.Payment;
using Presentation.Client.Infrastructure.Managers.Preferences;
using Shared.Resources;
using Shared.Resources.Exhibition;
using Shared.Responses.Exhibition.Location;
using Shared.Responses.Exhibition.MeetingHallRoom;
using Shared.Wrapper;
using IResult = Shared.Wrapper.IResult;

namespace Presentation.Client.Pages.Admin.MeetingHallRoom;

/// <summary>
/// The :int constraint rejects non-numeric segments, so HallId always holds a parsed integer when
/// the page renders.
/// </summary>
[Authorize]
[Microsoft.AspNetCore.Components.Route("/meetingHallRooms/{hallId:int}")]
public class Index : ComponentBase
{
    #region Inject

    [Inject] private IMeetingHallRoomManager _meetingHallRoomManager { get; set; }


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

    #endregion

    #region Parameters

    /// <summary>
    /// Filled from the {hallId} route segment, since route parameters match names without regard to
    /// case; it is passed to every GetAllAsync call so only this hall's rooms are fetched.
    /// </summary>
    [Parameter] public int HallId { get; set; }

    #endregion

    #region Render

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
        builder.OpenComponent<ListComponent<MeetingHallRoomResponse>>(8);
        builder.AddAttribute(9, "Item", item);
        builder.AddAttribute(10, "Data", data);
        // The delegate's parameters are search text, page, page size, sort direction and sort
        // column, in that order.
        builder.AddAttribute(11, "GetData", new Func<string, int, int, string, string, Task>(GetData));
        builder.AddAttribute(12, "TableHeader", (RenderFragment)RenderTableHeader);
        // RowTemplate is a plain RenderFragment with no row context, so RenderRows reads the rows
        // from listComponent.Data itself.
        builder.AddAttribute(28, "RowTemplate", (RenderFragment)RenderRows);
        // Keeps the child instance so RenderRows can read its data and ConfirmDelete can call
        // RefreshData.
        builder.AddComponentReferenceCapture(51, component => listComponent = (ListComponent<MeetingHallRoomResponse>)component);
        builder.CloseComponent();
        builder.CloseElement();
        builder.CloseElement();
        builder.AddMarkupContent(52, "\r\n\r\n");
        builder.OpenComponent<Confirm>(53);
        // Confirm reports the user's choice as a bool, which becomes the argument of
        // ConfirmDelete.
        builder.AddAttribute(54, "ConfirmationChanged", EventCallback.Factory.Create<bool>(this, ConfirmDelete));
        builder.AddAttribute(55, "ConfirmationTitle", CMSLoc["Confirm delete"].Value);
        builder.AddAttribute(56, "ConfirmationMessage", CMSLoc["Are you sure you want to delete?"].Value);
        // Captured so DeleteItem can open the dialog by calling Show.
        builder.AddComponentReferenceCapture(57, component => deleteConfirmation = (Confirm)component);
        builder.CloseComponent();
    }

    /// <summary>
    /// The column order here must match the cell order in RenderRows: Id, Persian name, English
    /// name, then the action buttons.
    /// </summary>
    private void RenderTableHeader(RenderTreeBuilder builder)
    {
        builder.OpenElement(13, "tr");
        builder.OpenElement(14, "th");
        builder.AddAttribute(15, "class", "sort-th");
        builder.AddContent(16, NameLoc["Id"].Value);
        builder.CloseElement();
        builder.AddMarkupContent(17, "\r\n\t\t\t\t\t");
        builder.OpenElement(18, "th");
        builder.AddAttribute(19, "class", "sort-th");
        builder.AddContent(20, NameLoc["Name_Fa"].Value);
        builder.CloseElement();
        builder.AddMarkupContent(21, "\r\n\t\t\t\t\t");
        builder.OpenElement(22, "th");
        builder.AddAttribute(23, "class", "sort-th");
        builder.AddContent(24, NameLoc["Name_En"].Value);
        builder.CloseElement();
        builder.AddMarkupContent(25, "\r\n\t\t\t\t\t");
        builder.OpenElement(26, "th");
        builder.AddContent(27, CMSLoc["Action"].Value);
        builder.CloseElement();
        builder.CloseElement();
    }

    private void RenderRows(RenderTreeBuilder builder)
    {
        // Renders no rows while the list has no page, which avoids reading Items from a null Data.
        if (listComponent.Data == null)
        {
            return;
        }

        foreach (var row in listComponent.Data.Items)
        {
            builder.OpenElement(29, "tr");
            builder.OpenElement(30, "td");
            builder.AddContent(31, row.Id);
            builder.CloseElement();
            builder.AddMarkupContent(32, "\r\n\t\t\t\t\t\t\t");
            builder.OpenElement(33, "td");
            builder.AddContent(34, row.Name_Fa);
            builder.CloseElement();
            builder.AddMarkupContent(35, "\r\n\t\t\t\t\t\t\t");
            builder.OpenElement(36, "td");
            builder.AddContent(37, row.Name_En);
            builder.CloseElement();
            builder.AddMarkupContent(38, "\r\n\t\t\t\t\t\t\t");
            builder.OpenElement(39, "td");
            builder.OpenElement(40, "a");
            builder.AddAttribute(41, "class", "btn btn-warning  btn-icon  mb-2");
            // For example, a row with Id 7 links to /meetingHallRoom/edit/7.
            builder.AddAttribute(42, "href", "/meetingHallRoom/edit/" + row.Id);
            builder.AddAttribute(43, "title", CMSLoc["Edit"].Value);
            builder.AddMarkupContent(44, "<i class=\"fa fa-pencil\"></i>");
            builder.CloseElement();
            builder.AddMarkupContent(45, "\r\n\t\t\t\t\t\t\t\t");
            builder.OpenElement(46, "a");
            builder.AddAttribute(47, "class", "btn btn-danger  btn-icon  mb-2");
            // The foreach variable is new on each iteration, so each click lambda captures its own
            // row and passes that row's Id.
            builder.AddAttribute(48, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => DeleteItem(row.Id)));
            builder.AddAttribute(49, "title", CMSLoc["Delete"].Value);
            builder.AddMarkupContent(50, "<i class=\"fa fa-trash\"></i>");
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
        }
    }

    #endregion
    
    #region Events

    /// <summary>
    /// Search text and sort arguments are ignored; with curPage 2, pageSize 10 and HallId 3, the
    /// manager is asked for page 2, with 10 rooms per page, of hall 3.
    /// </summary>
    private async Task GetData(string search, int curPage, int pageSize, string sortDir, string sortColumnName)
    {
        var response= await _meetingHallRoomManager.GetAllAsync(curPage, pageSize, HallId);
        // On failure data keeps the previous page and no message is shown.
        if (response.Succeeded)
        {
            data = response.Data;
            // Re-renders this component so the newly stored page reaches ListComponent through its
            // Data attribute.
            StateHasChanged();
        }
    }
    

    protected void DeleteItem(int Id)
    {
        // The Id is kept in a field because the Confirm callback later receives only the user's
        // choice.
        selectedId = Id;
        deleteConfirmation.Show();
    }

    protected async Task ConfirmDelete(bool deleteConfirmed)
    {
        // Cancelling leaves the list and selectedId unchanged.
        if (deleteConfirmed)
        {
            var response = await _meetingHallRoomManager.DeleteAsync(selectedId);
            if (response.Succeeded)
            {
                // Reloads the list after a successful delete; a failed delete changes nothing on
                // screen.
                await listComponent.RefreshData();
            }
        }
    }
    #endregion
    #region Fields
    /// <summary>
    /// An empty instance, passed to ListComponent as its Item attribute.
    /// </summary>
    private MeetingHallRoomResponse item = new();
    /// <summary>
    /// Starts as an empty page and is replaced by each successful GetData call.
    /// </summary>
    private PaginatedList<MeetingHallRoomResponse> data = new();
    private ListComponent<MeetingHallRoomResponse> listComponent;
    private Confirm deleteConfirmation { get; set; }
    /// <summary>
    /// Id of the row last chosen for deletion; 0 until a delete button is clicked.
    /// </summary>
    private int selectedId { get; set; }
    #endregion

}

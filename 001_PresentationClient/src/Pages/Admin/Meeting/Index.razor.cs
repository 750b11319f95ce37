/*
 * Renders an authorized admin page at /meetings that shows meetings in a paged table inside a
 * card, followed by a delete confirmation dialog. ListComponent is handed GetData, which fetches a
 * page through the meeting manager and stores it in data. Rows are drawn from listComponent.Data
 * by RenderTableBody. Deleting takes two steps sharing selectedId: a row button records the id and
 * opens the dialog, then ConfirmDelete calls DeleteAsync with that id and asks the list to reload.
 */
using System;
using System.Net.Http;
using System.Threading.Tasks;
using Blazored.LocalStorage;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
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
using Presentation.Client.Infrastructure.Managers.Interceptors;
using Presentation.Client.Infrastructure.Managers.Meeting;
using Presentation.Client.Infrastructure.Managers.Payment;
using Presentation.Client.Infrastructure.Managers.Preferences;
using Shared.Resources;
using Shared.Resources.Exhibition;
using Shared.Responses.Exhibition.Meeting;
using Shared.Wrapper;

namespace Presentation.Client.Pages.Admin.Meeting;

[Authorize]
[Route("/meetings")]
public class Index : ComponentBase
{
    [Inject] private IMeetingManager            _meetingManager {get; set;} = null!;
    [Inject] private IBootcampRegistrationManager _bootcampRegistrationManager             { get; set; } = null !;
    [Inject] private IPaymentManager            _paymentManager {get; set;} = null!;
    [Inject] private IBoothManager              _boothManager    { get; set; } = null !;


    [Inject] private IFormManager _formManager { get; set; } = null !;

    [Inject] private IUserManager               _userManager       { get; set; } = null !;

    [Inject] private IRoleManager               _roleManager         { get; set; } = null !;

    [Inject] private PreferenceManager          _preferenceManager          { get; set; } = null !;
    [Inject] private IHttpInterceptorManager    _interceptor       { get; set; } = null !;
    [Inject] private HttpClient                 _httpClient            { get; set; } = null !;
    [Inject] private IAuthorizationService      _authorizationService { get; set; } = null !;
    [Inject] private BlazorHeroStateProvider    _stateProvider           { get; set; } = null !;
    [Inject] private ILocalStorageService       _localStorage       { get; set; } = null !;
    [Inject] private NavigationManager          _navigationManager  { get; set; } = null !;
    [Inject] private IAccountManager            _accountManager         { get; set; } = null !;
    [Inject] private IAuthenticationManager     _authenticationManager      { get; set; } = null !;
    [Inject] private IStringLocalizer<MenuResource> MenuLoc          { get; set; } = null !;
    [Inject] private IStringLocalizer<ErrorMessageResource> ErrorLoc { get; set; } = null !;
    [Inject] private IStringLocalizer<BoothResource> BoothLoc        { get; set; } = null !;

    [Inject] private IStringLocalizer<DisplayNameResource> NameLoc { get; set; } = null !;

    [Inject] private IStringLocalizer<CMSResource> CMSLoc { get; set; } = null !;

    [Inject] private IJSRuntime JS { get; set; } =null!;

    /// <summary>
    /// Both objects start non-null so the first render can pass them to ListComponent before any
    /// page has been fetched.
    /// </summary>
    private MeetingResponse           item = new();
    private PaginatedList<MeetingResponse> data = new();

    /// <summary>
    /// Set by the reference capture during rendering, so it is only usable after the first render
    /// has run.
    /// </summary>
    private ListComponent<MeetingResponse> listComponent { get; set; } = null!;

    private Confirm deleteConfirmation { get; set; } = null!;
    /// <summary>
    /// Written by DeleteItem and read later by ConfirmDelete, so it must hold the clicked row's id
    /// until the dialog answers.
    /// </summary>
    private int     selectedId         { get; set; }

    /// <summary>
    /// Sequence numbers are fixed literals so the renderer can match elements between renders; the
    /// table header and rows are supplied as render fragments that ListComponent places itself.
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
        builder.OpenComponent<ListComponent<MeetingResponse>>(7);
        builder.AddAttribute(8, "Item", item);
        builder.AddAttribute(9, "Data", data);
        // The delegate's parameters are ordered search, page, page size, sort direction, sort
        // column, matching GetData's signature.
        builder.AddAttribute(10, "GetData", new Func<string, int, int, string, string, Task>(GetData));
        builder.AddAttribute(11, "TableHeader", (RenderFragment)RenderTableHeader);
        builder.AddAttribute(12, "RowTemplate", (RenderFragment)RenderTableBody);
        builder.AddComponentReferenceCapture(13, component => listComponent = (ListComponent<MeetingResponse>)component);
        builder.CloseComponent();
        builder.CloseElement();

        builder.CloseElement();

        // The dialog sits outside the card, so it renders once per page rather than once per row.
        builder.OpenComponent<Confirm>(14);
        builder.AddAttribute(15, "ConfirmationChanged", EventCallback.Factory.Create<bool>(this, ConfirmDelete));
        builder.AddAttribute(16, "ConfirmationTitle", (string)CMSLoc["Confirm delete"]);
        builder.AddAttribute(17, "ConfirmationMessage", (string)CMSLoc["Are you sure you want to delete?"]);
        builder.AddComponentReferenceCapture(18, component => deleteConfirmation = (Confirm)component);
        builder.CloseComponent();
    }

    private void RenderTableHeader(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "tr");
        // AddSortableHeaderCell uses three sequence numbers per cell (sequence, +1, +2), so the
        // starting numbers step by three: 1, 4, 7, 10, 13, which leaves 16 free for the Action
        // cell.
        AddSortableHeaderCell(builder, 1, NameLoc["Id"]);
        AddSortableHeaderCell(builder, 4, NameLoc["Title"]);
        AddSortableHeaderCell(builder, 7, NameLoc["Duration"]);
        AddSortableHeaderCell(builder, 10, NameLoc["IsOnline"]);
        AddSortableHeaderCell(builder, 13, NameLoc["StartDate"]);

        builder.OpenElement(16, "th");
        builder.AddContent(17, (string)CMSLoc["Action"]);
        builder.CloseElement();
        builder.CloseElement();
    }

    /// <summary>
    /// Writes a th element with the sort-th class and the given text, using sequence for the
    /// element, sequence + 1 for the class and sequence + 2 for the content.
    /// </summary>
    private static void AddSortableHeaderCell(RenderTreeBuilder builder, int sequence, string text)
    {
        builder.OpenElement(sequence, "th");
        builder.AddAttribute(sequence + 1, "class", "sort-th");
        builder.AddContent(sequence + 2, text);
        builder.CloseElement();
    }

    private void RenderTableBody(RenderTreeBuilder builder)
    {
        // When the list has no data yet, the method returns and no rows are written.
        if (listComponent.Data == null)
        {
            return;
        }

        // The same sequence numbers repeat on each pass, which the renderer accepts for elements
        // produced in a loop.
        foreach (var meeting in listComponent.Data.Items)
        {
            builder.OpenElement(0, "tr");

            builder.OpenElement(1, "td");
            builder.AddContent(2, meeting.Id);
            builder.CloseElement();

            builder.OpenElement(3, "td");
            builder.AddContent(4, meeting.Name);
            builder.CloseElement();

            builder.OpenElement(5, "td");
            builder.AddContent(6, meeting.Duration);
            builder.CloseElement();

            builder.OpenElement(7, "td");
            // Picks one of two fixed labels depending on IsOnline.
            builder.AddContent(8, meeting.IsOnline ? " آنلاین" : "حضوری");
            builder.CloseElement();

            builder.OpenElement(9, "td");
            builder.AddContent(10, meeting.StartDate);
            builder.CloseElement();

            builder.OpenElement(11, "td");
            builder.OpenElement(12, "a");
            builder.AddAttribute(13, "class", "btn btn-warning  btn-icon  mb-2");
            // The edit action is an ordinary link carrying the row's Id in the path, not a
            // callback.
            builder.AddAttribute(14, "href", $"/meeting/edit/{meeting.Id}");
            builder.AddAttribute(15, "title", (string)CMSLoc["Edit"]);
            builder.AddMarkupContent(16, "<i class=\"fa fa-pencil\"></i>");
            builder.CloseElement();
            builder.OpenElement(17, "a");
            builder.AddAttribute(18, "class", "btn btn-danger  btn-icon  mb-2");
            // The foreach variable is a fresh variable on each pass, so every button's lambda
            // keeps its own meeting and deletes that row's Id.
            builder.AddAttribute(19, "onclick", EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, () => DeleteItem(meeting.Id)));
            builder.AddMarkupContent(20, "<i class=\"fa fa-trash\"></i>");
            builder.CloseElement();
            builder.CloseElement();

            builder.CloseElement();
        }
    }

    private async Task GetData
    (
        string search,
        int    curPage,
        int    pageSize,
        string sortDir,
        string sortColumnName
    )
    {
        // Only the page number and page size are forwarded to the manager.
        var res = await _meetingManager.GetAllAsync(curPage, pageSize);
        // On failure, data keeps its previous value and nothing is re-rendered.
        if (res.Succeeded)
        {
            data = res.Data;
            // Re-renders so the new page is passed to ListComponent through the Data attribute.
            StateHasChanged();
        }
    }

    /// <summary>
    /// Only records the id and opens the dialog; nothing is deleted until ConfirmDelete receives
    /// true.
    /// </summary>
    protected void DeleteItem(int Id)
    {
        selectedId = Id;
        // This must follow the assignment above, since the dialog's answer is handled with
        // whatever selectedId holds at that moment.
        deleteConfirmation.Show();
    }

    /// <summary>
    /// Invoked through the dialog's ConfirmationChanged callback with the user's choice.
    /// </summary>
    protected async Task ConfirmDelete(bool deleteConfirmed)
    {
        // A false answer leaves the data unchanged.
        if (deleteConfirmed)
        {
            var res = await _meetingManager.DeleteAsync(selectedId);
            if (res.Succeeded)
            {
                // The list is reloaded only after a successful delete; a failed delete leaves the
                // table as it was.
                await listComponent.RefreshData();
            }
        }
    }
}

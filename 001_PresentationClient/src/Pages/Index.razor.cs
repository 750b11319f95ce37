/*
 * Code-behind for the root page. It loads the signed-in user's booth and, depending on the booth's
 * numeric state, fetches interview dates, an interview time, an invoice or the exhibitor list. It
 * also handles discount codes, extra exhibitors, bank payment, interview cancellation and virtual
 * booth editing. StateChanged is the shared refresh step: initialization and most successful
 * actions call it, so fields such as invoice, virtualBooth and PaymentPolicy are re-read from the
 * server. Booth types must be loaded before StateChanged runs, because it looks up the booth's
 * type in that list. The Persian calendar callbacks read interViewDates.freeDays, which is set
 * only when the booth state is 101.
 */
using DNTPersianComponents.Blazor;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.Extensions.Localization;
using Microsoft.JSInterop;
using Presentation.Client.Components.FormInputs;
using Presentation.Client.Extensions;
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
using Presentation.Client.Infrastructure.Managers.Time;
using Presentation.Client.Pages.Exhibitor;
using Presentation.Client.Pages.InterViews;
using Shared.Requests.Exhibition.Booth;
using Shared.Requests.Exhibition.Payment;
using Shared.Resources;
using Shared.Resources.Exhibition;
using Shared.Responses.Exhibition.Booth;
using Shared.Responses.Exhibition.Payment;
using Shared.Wrapper;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Json;
using System.Security.Claims;
using System.Threading.Tasks;

namespace Presentation.Client.Pages;

[Authorize]
[Authorize]
[Route("/")]
[Route("/pa/{paymentAccess:int}")]
[Route("/payment/{paymentStatus:int}")]
[Route("/payment/{paymentStatus:int}/{refNumber}")]
public partial class Index
{
    /// <summary>
    /// Holds the first payment of the booth's rent option. StateChanged sends its Id when it
    /// requests an invoice for booth state 1.
    /// </summary>
    private BoothRentOptionPaymentResponse payment = new();
    private UserInterViewTimeResponse time = new();
    private PaginatedList<BoothTypeResponse> boothTypes = new();
    /// <summary>
    /// Invoice shown to the user. It is replaced by an accepted discount code, an extra exhibitor
    /// purchase, or StateChanged for states 1 and 3, and its Id drives the discount and bank
    /// payment requests.
    /// </summary>
    private InvoiceResponse invoice = new();
    private SetDiscountCodeRequest setDiscountCodeRequest = new();
    private PaginatedList<ExhibitorResponse> exhibitors = new();
    private VirtualBoothFullInfoResponse virtualBooth = new();
    private BuyExtraExhibitorRequest buyExtraExhibitorRequest = new();
    /// <summary>
    /// Active tab index, starting at 1. SelectTab updates it and re-renders.
    /// </summary>
    public int tabSelected = 1;
    /// <summary>
    /// Booth state copied from the server. It stays null until a booth loads, and ChangeState can
    /// overwrite it locally without a server call.
    /// </summary>
    private int? BoothState;
    private bool boothNotFound;
    private int? BoothType;
    private int? PaymentPolicy;
    private int? boothId;
    private double? Price;
    private int? FinalMeter;
    private int? RentOptionId;
    private int? FinalPrice;
    private string Location;
    /// <summary>
    /// True while a server request is in flight. Each action sets it before awaiting and clears it
    /// on both the success and failure paths.
    /// </summary>
    private bool requesting;
    /// <summary>
    /// Set to 1 after a successful request and 2 after a failed one; on failure, requestFailedError
    /// holds the server's title.
    /// </summary>
    private int requestStatus;
    private string requestFailedError;


    /// <summary>
    /// Bound from the /pa/{paymentAccess} route segment, so it stays 0 on the other routes.
    /// </summary>
    [Parameter]
    public int paymentAccess { get; set; }
    private ClaimsPrincipal User { get; set; }
    private ExhibitorModal ExhibitorModal { get; set; }
    private InterViewTimesModal InterViewTimesModal { get; set; }
    private ExhibitorCapacityResponse exhibitorCapacity { get; set; }
    private InterViewDatesResponse interViewDates { get; set; }

    /// <summary>
    /// Bound, together with RefNumber, from the /payment/... routes, which have the same shape as
    /// the bank return path built in PaymentRequest.
    /// </summary>
    [Parameter]
    public int? PaymentStatus { get; set; }

    [Parameter]
    public string RefNumber { get; set; }

    [Inject]
    private ITimeManager _timeManager { get; set; }

    [Inject]
    private AuthenticationStateProvider AuthenticationStateProvider { get; set; }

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
    private Blazored.LocalStorage.ILocalStorageService _localStorage { get; set; }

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

    [Inject]
    private IStringLocalizer<CMSResource> CMSLoc { get; set; }

    [Inject]
    private IJSRuntime JS { get; set; }
    /// <summary>
    /// Result of the last discount attempt: 0 before any attempt, 1 when the code was accepted, and
    /// 2 when the call failed or the server rejected the code.
    /// </summary>
    public int DiscountCodeStatus { get; set; }

    /// <summary>
    /// Creates the stands list on first use and appends a blank entry for the form to fill. Blanks
    /// left without a Persian title are dropped by EditVirtualBooth before saving.
    /// </summary>
    private void AddPoster()
    {
        if (virtualBooth.Stands is null)
        {
            virtualBooth.Stands = new();
        }
        virtualBooth.Stands.Add(new VirtualBoothStandResponse());
    }

    /// <summary>
    /// Same create-then-append pattern as AddPoster, applied to the videos list.
    /// </summary>
    private void AddVideo()
    {
        if (virtualBooth.Videos is null)
        {
            virtualBooth.Videos = new();
        }
        virtualBooth.Videos.Add(new VirtualBoothVideoResponse());
    }

    /// <summary>
    /// Same create-then-append pattern as AddPoster, applied to the documents list.
    /// </summary>
    private void AddCatalog()
    {
        if (virtualBooth.Documents is null)
        {
            virtualBooth.Documents = new();
        }
        virtualBooth.Documents.Add(new VirtualBoothDocumentResponse());
    }


    public void SelectTab(int index)
    {
        this.tabSelected = index;
        StateHasChanged();
    }
    string lan;

    protected override async Task OnInitializedAsync()
    {
        lan = CMSLoc["Lan"];
        // The user is loaded first, because the role checks below and the not-found branch of
        // StateChanged both read User.
        this.User = await _stateProvider.GetAuthenticationStateProviderUserAsync();
        // Users with the Basic role are redirected to type selection unless they own a booth, whose step is shown.
        var hasBooth = User.GetRoles().Any(r => r == "Basic") && (await _boothManager.GetBoothAsync()).Succeeded;
        // NavigateTo does not end this method, so booth types still load after the redirect
        // starts. hasBooth is false for every user without the Basic role, so StateChanged is
        // never called from here for them.
        if (User.GetRoles().Any(r => r == "Basic") && !hasBooth)
        {
            _navigationManager.NavigateTo("/register/selecttype", false, false);
        }

        // Fetches the first page of up to 100 types. When Data is missing, an empty list is used
        // instead of null.
        var result = await _boothManager.GetBoothTypesAsync(1, 100);
        boothTypes = result.Data ?? new();
        if (hasBooth)
        {
            await StateChanged();
        }
    }

    /// <summary>
    /// Changes the displayed step locally only; the server's state replaces it on the next
    /// StateChanged.
    /// </summary>
    private void ChangeState(int state)
    {
        BoothState = state;
        StateHasChanged();
    }

    private async Task SetDiscountCode()
    {
        requesting = true;

        // Needs invoice.Id, so it relies on an invoice already loaded by StateChanged or by a
        // purchase.
        var result = await _paymentManager.SetDiscountCodeAsync(invoice.Id, setDiscountCodeRequest.OffCode);

        if (result.Succeeded)
        {
            // Succeeded means the call worked, while Data.IsSuccess means the code was accepted.
            // Only an accepted code adopts the returned invoice and refreshes, and for states 1
            // and 3 that refresh requests the invoice again.
            if(result.Data.IsSuccess)
            {
                requesting = false;
                DiscountCodeStatus = 1;
                invoice = result.Data.Invoice;
                await StateChanged();
            }
            else
            {
                requesting = false;
                DiscountCodeStatus = 2;
            }
        }
        else
        {
            requesting = false;
            DiscountCodeStatus = 2;
        }
    }

    private async Task BuyExtraExhibitor()
    {
        requesting = true;

        // On success, shows the returned invoice and refreshes the booth; on failure, only the
        // busy flag is cleared.
        var result = await _boothManager.BuyExtraExhibitorAsync(buyExtraExhibitorRequest);

        if (result.Succeeded)
        {
            requesting = false;

            invoice = result.Data;
            await StateChanged();
        }
        else
        {
            requesting = false;
        }
    }

    private async Task PaymentRequest()
    {
        requesting = true;
        // The string is not interpolated, so the doubled braces are sent literally as
        // placeholders. The resulting path has the same shape as this page's
        // /payment/{paymentStatus}/{refNumber} route.
        var result = await _paymentManager.GetBankUrlAsync(_navigationManager.BaseUri + "payment/{{isSuccess}}/{{bankResponseId}}", invoice.Id);

        if (result.Succeeded)
        {
            // forceLoad true makes the browser leave the app for the bank URL, but the lines after
            // this call still run in this method.
            _navigationManager.NavigateTo(result.Data.BankUrl, true);
            requesting = false;
            requestStatus = 1;
            await StateChanged();
        }
        else
        {
            requesting = false;
            requestStatus = 2;
            requestFailedError = result.Title;
            // Shows the server's title in an error popup, passing the localized language key.
            await JS.SwalError(CMSLoc["Lan"], result.Title);

        }
    }

    bool CancelInterError { get; set; }

    private async Task CancelInterViewDate()
    {
        // The booth is re-read whether or not cancellation succeeds, so the shown state matches
        // the server. A failure only raises CancelInterError.
        var result = await _boothManager.CancelInterViewDateAsync();

        if(!result.Succeeded)
        {
            CancelInterError = true;
        }

        await StateChanged();
        StateHasChanged();
    }

    protected async Task StateChanged()
    {

        // Branches on the booth state: 101 loads interview dates, 102 loads the user's interview
        // time, 1 loads an invoice for the chosen payment, 3 loads a second invoice plus final
        // size, price and location, and 4 loads the location and exhibitors.
        var resultBooth = await _boothManager.GetBoothAsync();
        if (resultBooth.Succeeded)
        {
            if (resultBooth.Data != null)
            {
                boothId = resultBooth.Data.Id;
                BoothState = ((int)resultBooth.Data.State);
                BoothType = resultBooth.Data.BoothType;
                RentOptionId = resultBooth.Data.RentOptionId;

                if (BoothState == 101)
                {
                    interViewDates = (await _boothManager.GetInterViewDatesAsync()).Data;
                }
                else if (BoothState == 102)
                {
                    time = (await _timeManager.GetUserTimeAsync()).Data;
                }

                // Keeps the current virtualBooth when the server sends none, but always stamps it
                // with this booth's Id and logo, so EditVirtualBooth targets the right booth.
                if (resultBooth.Data.Virtual is not null)
                {
                    virtualBooth = resultBooth.Data.Virtual;
                }

                virtualBooth.BoothId = resultBooth.Data.Id;
                virtualBooth.Logo = resultBooth.Data.Logo;



                var type = boothTypes.Items.Where(r => r.Id == BoothType).FirstOrDefault();

                var rentOption = resultBooth.Data.RentOption;
                var nowPersian = DateTime.Now;

                // PaymentPolicy comes from the first payment when one exists. Otherwise rent
                // option 4 maps to 2 and every other option maps to 1, whether Payments is null or
                // empty.
                if (rentOption.Payments is not null)
                {
                    if (rentOption.Payments.Any())
                    {
                        payment = resultBooth.Data.RentOption.Payments.FirstOrDefault();
                        PaymentPolicy = (int)payment.PaymentPolicy;
                    }
                    else
                    {
                        if (resultBooth.Data.RentOptionId == 4)
                        {
                            PaymentPolicy = 2;
                        }
                        else
                        {
                            PaymentPolicy = 1;
                        }
                    }
                }
                else
                {
                    if (resultBooth.Data.RentOptionId == 4)
                    {
                        PaymentPolicy = 2;
                    }
                    else
                    {
                        PaymentPolicy = 1;
                    }
                }

                if (resultBooth.Data.State == 1)
                {
                    // When the rent option has no payments, payment keeps the value from an
                    // earlier refresh, or the initial empty object on the first load.
                    var res = await _paymentManager.SelectPaymentMethodAsync(new SelectPaymentMethodRequest() { PaymenetId = payment.Id });
                    if (res.Succeeded)
                    {
                        invoice = res.Data;
                        Price = invoice.TotalPriceAfterDiscountAndTax;
                    }
                }

                if (resultBooth.Data.State == 3)
                {
                    var result = await _paymentManager.RequestSecondInvoiceAsync();
                    if (result.Succeeded)
                    {
                        invoice = result.Data;
                        Price = invoice.TotalPriceAfterDiscountAndTax;
                    }

                    // Left null when the server sends no final size; otherwise the value is cast
                    // to int.
                    FinalMeter = resultBooth.Data.FinalMeter is not null ? (int)resultBooth.Data.FinalMeter : null;
                    FinalPrice = resultBooth.Data.FinalPrice;
                    Location = resultBooth.Data.Location;
                }

                if (resultBooth.Data.State == 4)
                {
                    Location = resultBooth.Data.Location;
                    GetExhibitors();
                }

            }
        }
        else
        {
            // Among failures, only a 404 has an effect here. It sets boothNotFound and sends users
            // who hold exactly one role to basic-info registration.
            var roles = User.GetRoles();
            if (resultBooth.Status == 404)
            {
                boothNotFound = true;
                if (roles.Count() == 1)
                {
                    _navigationManager.NavigateTo("/register/basicinfo", false, false);
                }
            }
        }
    }

    protected async Task GetExhibitors()
    {
        // Capacity is requested only after the exhibitor list loads. StateHasChanged runs in
        // either case, so the result is redrawn.
        var response = await _boothManager.GetExhibitorsAsync(1, 100);
        if (response.Succeeded)
        {
            exhibitors = response.Data;

            var result = await _boothManager.GetExhibitorCapacityAsync();

            if (result.Succeeded)
            {
                exhibitorCapacity = result.Data;
            }
        }

        StateHasChanged();
    }

    protected async Task RemoveExhibitor(int userId)
    {
        // Reloads the list only on success; a failed removal leaves the displayed list unchanged.
        var response = await _boothManager.RemoveExhibitorAsync(userId);
        if (response.Succeeded)
        {
            await GetExhibitors();
        }
    }

    private async Task EditVirtualBooth()
    {
        // The color is read from the JS picker just before saving rather than from a bound field.
        var hexColor = await JS.InvokeAsync<string>("GetValueColorPicker");

        virtualBooth.HexColor = hexColor;
        //Remove Empty Items
        if (virtualBooth.Stands is not null)
        {
            // An entry counts as empty when Title_Fa is null, empty or whitespace, regardless of
            // its other fields. For example, a stand with a filled-in file but a blank Persian
            // title is dropped.
            virtualBooth.Stands = virtualBooth.Stands.Where(r => !string.IsNullOrWhiteSpace(r.Title_Fa)).ToList();
        }

        if (virtualBooth.Documents is not null)
        {
            virtualBooth.Documents = virtualBooth.Documents.Where(r => !string.IsNullOrWhiteSpace(r.Title_Fa)).ToList();
        }

        if (virtualBooth.Videos is not null)
        {
            virtualBooth.Videos = virtualBooth.Videos.Where(r => !string.IsNullOrWhiteSpace(r.Title_Fa)).ToList();
        }

        requesting = true;
        //Send edit request to server
        var response = await _boothManager.EditVirtualBoothAsync(virtualBooth);

        if (response.Succeeded)
        {
            requesting = false;
            requestStatus = 1;
            await JS.SwalSuccess(CMSLoc["Lan"], "اطلاعات با موفقیت ذخیره شد");

        }
        else
        {
            requesting = false;
            requestStatus = 2;
            requestFailedError = response.Title;
            await JS.SwalError(CMSLoc["Lan"], response.Title);
        }
    }

    protected override async Task OnAfterRenderAsync(bool firstRender)
    {
        // Runs after every render, not only the first, so InitColorPicker is invoked each time.
        // LoadCharts runs only for users outside the Basic role, and any exception in this block
        // is swallowed so rendering continues.
        await JS.InvokeVoidAsync("InitColorPicker");

        try
        {
            if (!User.IsInRole("Basic"))
                await JS.InvokeVoidAsync("LoadCharts");
        }
        catch
        {
        }


    }

    /// <summary>
    /// Splits a year/month/day string on '/', treats the three numbers as Persian calendar values
    /// and returns the matching Gregorian midnight. Fewer than three parts throw
    /// IndexOutOfRangeException, and non-numeric parts throw FormatException.
    /// </summary>
    private DateTime ShamsiToMiladi(string shamsiDate)
    {
        PersianCalendar pc = new PersianCalendar();

        string[] parts = shamsiDate.Split('/');

        int year = int.Parse(parts[0]);
        int month = int.Parse(parts[1]);
        int day = int.Parse(parts[2]);

        return pc.ToDateTime(year, month, day, 0, 0, 0, 0);
    }

    private void OnDayClicked(PersianDay day)
    {
        // Expects PersianDay.ToString to produce the slash-separated form that ShamsiToMiladi
        // parses.
        DateTime dt = ShamsiToMiladi(day.ToString());

        // Pads month and day to two digits so the result matches the yyyy/MM/dd strings in
        // freeDays; for example, month 3 and day 12 become "03" and "12". Only a matching free day
        // opens the interview-times modal for that date.
        string dateString = $"{dt.Year}/{(dt.Month.ToString().Length == 1 ? "0" + dt.Month.ToString() : dt.Month)}/{(dt.Day.ToString().Length == 1 ? "0" + dt.Day.ToString() : dt.Day)}";

        Console.WriteLine("datetime: " + dateString);
        if (interViewDates.freeDays.Where(r => r == dateString).Any())
        {
            InterViewTimesModal.Open();
            InterViewTimesModal.GetInterViews(dateString);
        }
    }

    private void OnSelectedMonthChanged(int month)
    {
        // Only logs the new month; the event list does not depend on it here.
        Console.WriteLine($"Selected month: {month}");
    }

    private void OnSelectedYearChanged(int year)
    {
        Console.WriteLine($"Selected year: {year}");
    }

    private async Task<IReadOnlyList<PersianDayEvents>> OnPrepareEventsAsync(EventDate eventDate)
    {
        // The eventDate is only logged, so the returned markers cover every free interview day,
        // whatever month is displayed. Each day string is parsed as a Gregorian yyyy/MM/dd date
        // and converted to Persian year, month and day for its marker.
        Console.WriteLine($"Events of: {eventDate.PersianYear}/{eventDate.PersianMonth}");

        var result = new List<PersianDayEvents>();

        foreach (string day in interViewDates.freeDays)
        {
            DateTime dateValue = DateTime.ParseExact(day, "yyyy/MM/dd", CultureInfo.InvariantCulture);
            Console.WriteLine(dateValue);

            // Get the Persian year, month, and day
            PersianCalendar persianCalendar = new PersianCalendar();
            int year = persianCalendar.GetYear(dateValue);
            int month = persianCalendar.GetMonth(dateValue);
            int persianDay = persianCalendar.GetDayOfMonth(dateValue);

            // A day stays listed until 23:59:59 of that day; days that have fully passed get no
            // marker.
            if (DateTime.Now < new DateTime(dateValue.Year, dateValue.Month, dateValue.Day, 23, 59, 59))
            {
                // The day matching today's month and day gets the warning style and skips the
                // general add through continue, so it appears only once. Other upcoming days get
                // the success style.
                if (DateTime.Now.Month == dateValue.Month)
                {
                    if (DateTime.Now.Day == dateValue.Day)
                    {
                        result.Add(new PersianDayEvents()
                        {
                            PersianDay = new PersianDay()
                            {
                                Day = persianDay,
                                Month = month,
                                Year = year
                            },
                            DayEvents = new List<DayEvent>() { new DayEvent()
                        {
                            Description = persianDay.ToString(),
                            CssClass= "btn btn-warning btn-calendar",
                        }}.AsReadOnly()
                        });

                        continue;
                    }
                }

                result.Add(new PersianDayEvents()
                {
                    PersianDay = new PersianDay()
                    {
                        Day = persianDay,
                        Month = month,
                        Year = year
                    },
                    DayEvents = new List<DayEvent>() { new DayEvent()
                        {
                            Description = persianDay.ToString(),
                            CssClass= "btn btn-success btn-calendar",
                        }}.AsReadOnly()
                });

            }
        }

        // The calendar receives a read-only view of the collected markers.
        return result.AsReadOnly();
    }
}

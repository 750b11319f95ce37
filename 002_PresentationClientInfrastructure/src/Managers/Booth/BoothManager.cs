/*
 * Client-side gateway to the server's booth, interview-date, exhibitor and lookup endpoints, with
 * each method sending exactly one HTTP request through the injected HttpClient. GET calls and the
 * extra-exhibitor purchase turn the response into an IResult through the To<T> extension, while
 * the other writes use ToResult or ToResult<T>. Some routes embed the current language, read from
 * the localizer's "Lan" entry. The only state is the two injected services, so the methods are
 * independent and can be called in any order.
 */
using Microsoft.Extensions.Localization;
using Presentation.Client.Infrastructure.Extensions;
using Presentation.Client.Infrastructure.Routes;
using Shared.Requests.Exhibition.Booth;
using Shared.Responses.Exhibition.Booth;
using Shared.Responses.Exhibition.Common;
using Shared.Responses.Exhibition.Payment;
using Shared.Resources;
using Shared.Wrapper;
using System.Net.Http.Json;

namespace Presentation.Client.Infrastructure.Managers.Booth;

public class BoothManager : IBoothManager
{
    private readonly HttpClient _httpClient;
    /// <summary>
    /// Used only to read the "Lan" entry, which is placed into the register, edit-virtual-booth and
    /// exhibitor routes.
    /// </summary>
    IStringLocalizer<CMSResource> _localizer;
    public BoothManager(HttpClient httpClient, IStringLocalizer<CMSResource> localizer)
    {
        _httpClient = httpClient;
        _localizer = localizer;
    }

    public async Task<IResult<BoothRegisterStateResponse>> GetBoothRegisterStateAsync()
    => await (await _httpClient.GetAsync(BoothEndpoint.GetBoothRegisterState)).To<BoothRegisterStateResponse>();

    public async Task<IResult<BoothResponse>> GetBoothAsync()
    => await (await _httpClient.GetAsync(BoothEndpoint.GetBooth)).To<BoothResponse>();

    public async Task<IResult<InterViewDatesResponse>> GetInterViewDatesAsync()
    => await (await _httpClient.GetAsync(BoothEndpoint.GetInterViewDates)).To<InterViewDatesResponse>();
    
    /// <summary>
    /// The date string is concatenated into the query as given, so the caller must supply it
    /// already in the form the endpoint expects.
    /// </summary>
    public async Task<IResult<InterViewDatesResponse>> GetInterViewDatesWithDateAsync(string date)
    => await (await _httpClient.GetAsync(BoothEndpoint.GetInterViewDates + "?date=" + date)).To<InterViewDatesResponse>();

    public async Task<IResult<List<InterestResponse>>> GetInterestsAsync()
    => await (await _httpClient.GetAsync(BoothEndpoint.GetInterests)).To<List<InterestResponse>>();

    /// <summary>
    /// Both arguments are nullable and passed straight to the route builder, which decides how
    /// missing values appear in the URL.
    /// </summary>
    public async Task<IResult<SuggestPriceResponse>> SuggestSecondInvoice(int? meter, int? userId)
    => await (await _httpClient.GetAsync(BoothEndpoint.SuggestSecondInvoice(meter, userId))).To<SuggestPriceResponse>();
    
    public async Task<IResult<PaginatedList<BoothFieldResponse>>> GetAllFieldsAsync(int page, int size)
    => await (await _httpClient.GetAsync(BoothEndpoint.GetAllBoothFields(page, size))).To<PaginatedList<BoothFieldResponse>>();

    public async Task<IResult<List<BoothFieldResponse>>> GetFieldsAsync(int boothType, int page, int size)
    => await (await _httpClient.GetAsync(BoothEndpoint.GetBoothFields(boothType, page, size))).To<List<BoothFieldResponse>>();

    public async Task<IResult<List<CountryResponse>>> GetCountriesAsync()
    => await (await _httpClient.GetAsync(BoothEndpoint.GetCountries)).To<List<CountryResponse>>();

    public async Task<IResult<List<ProvinceResponse>>> GetProvincesAsync()
    => await (await _httpClient.GetAsync(BoothEndpoint.GetProvinces)).To<List<ProvinceResponse>>();
    
    /// <summary>
    /// The filter request and the paging, search and sort values are all turned into the URL by
    /// AdminGetAllBooth, so this stays a plain GET with no body.
    /// </summary>
    public async Task<IResult<PaginatedList<BoothResponse>>> GetAllBoothAsync(GetAllBoothsRequest request, int page, int size, string search, string sortDir, string sortColumnName)
    => await (await _httpClient.GetAsync(BoothEndpoint.AdminGetAllBooth(request, page, size, search, sortDir, sortColumnName))).To<PaginatedList<BoothResponse>>(); 

    public async Task<IResult<PaginatedList<BoothResponse>>> GetAllSimilarBoothsAsync(int page, int size)
    => await (await _httpClient.GetAsync(BoothEndpoint.GetAllSimilarBooths(page, size))).To<PaginatedList<BoothResponse>>();

    /// <summary>
    /// GetBoothById acts as a route prefix, so an Id of 7 produces that prefix followed directly by
    /// "7".
    /// </summary>
    public async Task<IResult<EditBoothResponse>> GetBoothByIdAsync(int Id)
    => await (await _httpClient.GetAsync(BoothEndpoint.GetBoothById + Id)).To<EditBoothResponse>();

    /// <summary>
    /// The target id in the route is taken from request.Id, while the whole request, including that
    /// id, is also sent as the JSON body.
    /// </summary>
    public async Task<IResult<string>> EditBoothAsync(EditBoothRequest request)
      => await (await _httpClient.PutAsJsonAsync(BoothEndpoint.EditBooth + request.Id, request)).ToResult<string>();

    /// <summary>
    /// The language value is lowercased here, unlike the register and exhibitor routes, which
    /// insert it as returned. The booth id comes from request.BoothId.
    /// </summary>
    public async Task<IResult> EditVirtualBoothAsync(VirtualBoothFullInfoResponse request)
      => await (await _httpClient.PutAsJsonAsync(BoothEndpoint.EditVirtualBooth(_localizer["Lan"].Value.ToLower(), request.BoothId), request)).ToResult();

    public async Task<IResult<PaginatedList<BoothTypeResponse>>> GetBoothTypesAsync(int page, int size)
    => await (await _httpClient.GetAsync(BoothEndpoint.GetBoothTypes(page, size))).To<PaginatedList<BoothTypeResponse>>();
   
    /// <summary>
    /// RegisterBooth is a format string, and its placeholder receives the "Lan" value unchanged.
    /// </summary>
    public async Task<IResult<string>> RegisterBoothAsync(RegisterBoothRequest request)
   => await (await _httpClient.PostAsJsonAsync(string.Format(BoothEndpoint.RegisterBooth, _localizer["Lan"].Value), request)).ToResult<string>();

    /// <summary>
    /// The interview slot id travels in the query string, and the body is JsonContent built from
    /// the string "{}".
    /// </summary>
    public async Task<IResult<string>> SelectInterViewDateAsync(int id)
     => await (await _httpClient.PostAsync(BoothEndpoint.SelectInterViewDate + "?id=" + id, JsonContent.Create("{}"))).ToResult<string>();

    public async Task<IResult<string>> CancelInterViewDateAsync()
    => await (await _httpClient.PostAsync(BoothEndpoint.CancelInterViewDate, JsonContent.Create("{}"))).ToResult<string>();

    public async Task<IResult<ExhibitorCapacityResponse>> GetExhibitorCapacityAsync()
   => await (await _httpClient.GetAsync(BoothEndpoint.GetExhibitorCapacity)).To<ExhibitorCapacityResponse>();

    /// <summary>
    /// Unlike the other POST calls here, the response is read with To&lt;InvoiceResponse&gt;, so
    /// the caller receives the invoice for the purchase.
    /// </summary>
    public async Task<IResult<InvoiceResponse>> BuyExtraExhibitorAsync(BuyExtraExhibitorRequest request)
   => await (await _httpClient.PostAsJsonAsync(BoothEndpoint.BuyExtraExhibitor, request)).To<InvoiceResponse>();

    public async Task<IResult<PaginatedList<ExhibitorResponse>>> GetExhibitorsByBoothIdAsync(int page, int size, int boothId)
   => await (await _httpClient.GetAsync(BoothEndpoint.GetExhibitorsByBoothId(page, size, boothId))).To<PaginatedList<ExhibitorResponse>>();

    public async Task<IResult<PaginatedList<ExhibitorResponse>>> GetExhibitorsAsync(int page, int size)
   => await (await _httpClient.GetAsync(BoothEndpoint.GetExhibitors(page, size))).To<PaginatedList<ExhibitorResponse>>();

    public async Task<IResult<string>> AddExhibitorAsync(ExhibitorRequest request)
   => await (await _httpClient.PostAsJsonAsync(string.Format(BoothEndpoint.AddExhibitor, _localizer["Lan"].Value), request)).ToResult<string>();

    /// <summary>
    /// The formatted language route is followed by "/?UserId=", so user 12 is removed by sending a
    /// DELETE to that route with "/?UserId=12" appended.
    /// </summary>
    public async Task<IResult> RemoveExhibitorAsync(int userId)
   => await (await _httpClient.DeleteAsync(string.Format(BoothEndpoint.RemoveExhibitor, _localizer["Lan"].Value) + "/?UserId=" + userId)).ToResult();
}

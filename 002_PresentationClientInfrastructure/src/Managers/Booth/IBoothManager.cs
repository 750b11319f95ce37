/*
 * Covers the booth-related backend calls. These include the current user's booth and registration
 * state, interview dates and booking, and lookups for interests, fields, countries and provinces.
 * It also covers booth listings and edits, and exhibitors with their capacity and extra purchases.
 * Extending IManager binds it to its implementing class at startup.
 */
using Shared.Requests.Exhibition.Booth;
using Shared.Responses.Exhibition.Booth;
using Shared.Responses.Exhibition.Common;
using Shared.Responses.Exhibition.Payment;
using Shared.Wrapper;

namespace Presentation.Client.Infrastructure.Managers.Booth;

public interface IBoothManager : IManager
{
    Task<IResult<BoothRegisterStateResponse>> GetBoothRegisterStateAsync();
    Task<IResult<BoothResponse>> GetBoothAsync();
    Task<IResult<InterViewDatesResponse>> GetInterViewDatesAsync();
    /// <summary>
    /// The interview modal passes a day as yyyy/MM/dd, and the answer's freeTimes lists that day's
    /// open slots.
    /// </summary>
    Task<IResult<InterViewDatesResponse>> GetInterViewDatesWithDateAsync(string date);
    Task<IResult<List<InterestResponse>>> GetInterestsAsync();
    Task<IResult<SuggestPriceResponse>> SuggestSecondInvoice(int? meter, int? userId);
    Task<IResult<PaginatedList<BoothFieldResponse>>> GetAllFieldsAsync(int page, int size);
    Task<IResult<List<BoothFieldResponse>>> GetFieldsAsync(int boothType, int page, int size);
    Task<IResult<List<CountryResponse>>> GetCountriesAsync();
    Task<IResult<List<ProvinceResponse>>> GetProvincesAsync();
    /// <summary>
    /// Joins a filter request with paging, free-text search and a sort direction and column.
    /// </summary>
    Task<IResult<PaginatedList<BoothResponse>>> GetAllBoothAsync(GetAllBoothsRequest request, int page, int size, string search, string sortDir, string sortColumnName);
    Task<IResult<PaginatedList<BoothResponse>>> GetAllSimilarBoothsAsync(int page, int size);
    Task<IResult<EditBoothResponse>> GetBoothByIdAsync(int Id);
    Task<IResult<string>> EditBoothAsync(EditBoothRequest request);
    /// <summary>
    /// Edit takes a full virtual booth response object as its input, not a request type.
    /// </summary>
    Task<IResult> EditVirtualBoothAsync(VirtualBoothFullInfoResponse request);
    Task<IResult<PaginatedList<BoothTypeResponse>>> GetBoothTypesAsync(int page, int size);
    Task<IResult<string>> RegisterBoothAsync(RegisterBoothRequest request);
    Task<IResult<string>> SelectInterViewDateAsync(int id);
    Task<IResult<string>> CancelInterViewDateAsync();
    Task<IResult<ExhibitorCapacityResponse>> GetExhibitorCapacityAsync();
    /// <summary>
    /// Buying extra exhibitor places answers with the invoice to pay.
    /// </summary>
    Task<IResult<InvoiceResponse>> BuyExtraExhibitorAsync(BuyExtraExhibitorRequest request);
    /// <summary>
    /// Lists the exhibitors of the booth given by boothId, while GetExhibitorsAsync takes no booth
    /// id.
    /// </summary>
    Task<IResult<PaginatedList<ExhibitorResponse>>> GetExhibitorsByBoothIdAsync(int page, int size, int boothId);
    Task<IResult<PaginatedList<ExhibitorResponse>>> GetExhibitorsAsync(int page, int size);
    Task<IResult<string>> AddExhibitorAsync(ExhibitorRequest request);
    Task<IResult> RemoveExhibitorAsync(int userId);
}

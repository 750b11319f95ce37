/*
 * Declares client-side CRUD for sponsors; results are wrapped in IResult.
 */
using Shared.Requests.Exhibition.Sponsor;
using Shared.Responses.Exhibition.Sponsor;
using Shared.Wrapper;

namespace Presentation.Client.Infrastructure.Managers.Sponsor;

public interface ISponsorManager : IManager
{
    /// <summary>
    /// Unlike the snack listing, this one takes no search filter, only page and size.
    /// </summary>
    Task<IResult<PaginatedList<SponsorResponse>>> GetAllAsync(int page, int size);
    Task<IResult<SponsorResponse>> GetByIdAsync(int Id);
    Task<IResult<string>> AddAsync(SponsorRequest request);
    /// <summary>
    /// Edit reuses the add request type and takes no Id.
    /// </summary>
    Task<IResult<string>> EditAsync(SponsorRequest request);
    Task<IResult<string>> DeleteAsync(int Id);
}

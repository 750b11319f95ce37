/*
 * Declares client-side CRUD for sponsor categories, mirroring the sponsor manager's shape, with
 * each result wrapped in IResult.
 */
using Shared.Requests.Exhibition.SponsorCategory;
using Shared.Responses.Exhibition.SponsorCategory;
using Shared.Wrapper;

namespace Presentation.Client.Infrastructure.Managers.SponsorCategory;

public interface ISponsorCategoryManager : IManager
{
    /// <summary>
    /// The listing is paged by page and size only, with no text filter.
    /// </summary>
    Task<IResult<PaginatedList<SponsorCategoryResponse>>> GetAllAsync(int page, int size);
    Task<IResult<SponsorCategoryResponse>> GetByIdAsync(int Id);
    Task<IResult<string>> AddAsync(SponsorCategoryRequest request);
    /// <summary>
    /// The same request type serves both add and edit, with no separate Id.
    /// </summary>
    Task<IResult<string>> EditAsync(SponsorCategoryRequest request);
    Task<IResult<string>> DeleteAsync(int Id);
}

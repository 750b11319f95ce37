/*
 * Declares client-side CRUD for Ugc entries, with a paged listing filtered by name and each result
 * wrapped in IResult.
 */
using Shared.Requests.Exhibition.Ugc;
using Shared.Responses.Exhibition.Ugc;
using Shared.Wrapper;

namespace Presentation.Client.Infrastructure.Managers.Ugc;

public interface IUgcManager : IManager
{
    Task<IResult<PaginatedList<UgcResponse>>> GetAllAsync(int page, int size, string name);
    Task<IResult<UgcResponse>> GetByIdAsync(int Id);
    Task<IResult<string>> AddAsync(UgcRequest request);
    /// <summary>
    /// Edit takes the same request type as add and no Id.
    /// </summary>
    Task<IResult<string>> EditAsync(UgcRequest request);
    Task<IResult<string>> DeleteAsync(int Id);
}

/*
 * Declares client-side CRUD for snacks, with a paged listing narrowed by a search string and every
 * result wrapped in IResult.
 */
using Shared.Requests.Exhibition.Snack;
using Shared.Responses.Exhibition.Snack;
using Shared.Wrapper;

namespace Presentation.Client.Infrastructure.Managers.Snack;

public interface ISnackManager : IManager
{
    Task<IResult<PaginatedList<SnackResponse>>> GetAllAsync(int page, int size, string search);
    Task<IResult<SnackResponse>> GetByIdAsync(int Id);
    Task<IResult<string>> AddAsync(SnackRequest request);
    /// <summary>
    /// There is no separate Id parameter here, unlike GetByIdAsync and DeleteAsync.
    /// </summary>
    Task<IResult<string>> EditAsync(SnackRequest request);
    Task<IResult<string>> DeleteAsync(int Id);
}

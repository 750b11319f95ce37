/*
 * Executives: an unfiltered paged list, a lookup by id, and add, edit and delete answering with
 * string results. Extending IManager registers the implementation.
 */
using Shared.Requests.Exhibition.Executive;
using Shared.Responses.Exhibition.Executive;
using Shared.Wrapper;

namespace Presentation.Client.Infrastructure.Managers.Form;

public interface IExecutiveManager : IManager
{
    Task<IResult<PaginatedList<ExecutiveResponse>>> GetAllAsync(int page, int size);
    Task<IResult<ExecutiveResponse>> GetByIdAsync(int Id);
    Task<IResult<string>> AddAsync(ExecutiveRequest request);
    Task<IResult<string>> EditAsync(ExecutiveRequest request);
    Task<IResult<string>> DeleteAsync(int Id);
}

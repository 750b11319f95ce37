/*
 * Inotex entries: a paged list filtered by name, a lookup by id, and add, edit and delete with
 * string results. Registered automatically through IManager.
 */
using Shared.Requests.Exhibition.Inotex;
using Shared.Responses.Exhibition.Inotex;
using Shared.Wrapper;

namespace Presentation.Client.Infrastructure.Managers.Dalsatec;

public interface IInotexManager : IManager
{
    Task<IResult<PaginatedList<InotexResponse>>> GetAllAsync(int page, int size, string name);
    Task<IResult<InotexResponse>> GetByIdAsync(int Id);
    Task<IResult<string>> AddAsync(InotexRequest request);
    Task<IResult<string>> EditAsync(InotexRequest request);
    Task<IResult<string>> DeleteAsync(int Id);
}

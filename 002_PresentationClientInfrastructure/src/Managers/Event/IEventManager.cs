/*
 * Events: a paged list filtered by name, a lookup by id, and add, edit and delete answering with
 * string results. Extending IManager registers the implementation.
 */
using Shared.Requests.Exhibition.Event;
using Shared.Responses.Exhibition.Event;
using Shared.Wrapper;

namespace Presentation.Client.Infrastructure.Managers.Event;

public interface IEventManager : IManager
{
    Task<IResult<PaginatedList<EventResponse>>> GetAllAsync(int page, int size, string name);
    Task<IResult<EventResponse>> GetByIdAsync(int Id);
    Task<IResult<string>> AddAsync(EventRequest request);
    Task<IResult<string>> EditAsync(EventRequest request);
    Task<IResult<string>> DeleteAsync(int Id);
}

/*
 * Declares the client-side contract for user agenda entries: a paged listing, add, and delete by
 * Id, with no edit or single fetch.
 */
using Shared.Requests.Exhibition.UserAgenda;
using Shared.Responses.Exhibition.UserAgenda;
using Shared.Wrapper;

namespace Presentation.Client.Infrastructure.Managers.UserAgenda;

public interface IUserAgendaManager : IManager
{
    Task<IResult<PaginatedList<UserAgendaResponse>>> GetAllAsync(int page, int size);
    Task<IResult<string>> AddAsync(UserAgendaRequest request);
    Task<IResult<string>> DeleteAsync(int Id);
}

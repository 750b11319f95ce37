/*
 * Declares the client-side contract for time slots: the usual CRUD plus a cancel call and a lookup
 * for the current user's slot.
 */
using Shared.Requests.Exhibition.Time;
using Shared.Responses.Exhibition.Booth;
using Shared.Responses.Exhibition.Time;
using Shared.Wrapper;

namespace Presentation.Client.Infrastructure.Managers.Time;

public interface ITimeManager : IManager
{
    /// <summary>
    /// Both filters are nullable, so null leaves that filter unset.
    /// </summary>
    Task<IResult<PaginatedList<TimeResponse>>> GetAllAsync(int page, int size, bool? onlyReserved, bool? onlyFree);
    Task<IResult<TimeResponse>> GetByIdAsync(int Id);
    Task<IResult<string>> AddAsync(TimeRequest request);
    /// <summary>
    /// Takes no arguments at all.
    /// </summary>
    Task<IResult<UserInterViewTimeResponse>> GetUserTimeAsync();
    Task<IResult<string>> EditAsync(TimeRequest request);
    Task<IResult<string>> DeleteAsync(int Id);
    /// <summary>
    /// Cancelling is a separate call from deleting, though both take an Id.
    /// </summary>
    Task<IResult<string>> CancelAsync(int Id);
}

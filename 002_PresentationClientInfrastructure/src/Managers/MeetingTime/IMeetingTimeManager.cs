/*
 * Declares the client-side calls for meeting times: paged listing, lookup by id, add, an automatic
 * add, edit and delete.
 */
using System.Threading.Tasks;
using Shared.Requests.Exhibition.MeetingTime;
using Shared.Responses.Exhibition.MeetingTime;
using Shared.Wrapper;

namespace Presentation.Client.Infrastructure.Managers.MeetingTime
{
public interface IMeetingTimeManager : IManager
{
    Task<IResult<PaginatedList<MeetingTimeResponse>>> GetAllAsync(int page, int size);
    Task<IResult<MeetingTimeResponse>> GetByIdAsync(int Id);
    Task<IResult<string>> AddAsync(MeetingTimeRequest request);
    /// <summary>
    /// Takes the same MeetingTimeRequest as AddAsync.
    /// </summary>
    Task<IResult<string>> AutoAddAsync(MeetingTimeRequest request);
    Task<IResult<string>> EditAsync(MeetingTimeRequest request);
    Task<IResult<string>> DeleteAsync(int Id);
}
}

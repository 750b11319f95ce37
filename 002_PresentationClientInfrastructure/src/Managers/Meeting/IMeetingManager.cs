/*
 * Declares the client-side calls for meetings: joining one, two paged listings, lookup and delete
 * by id.
 */
using System.Threading.Tasks;
using Shared.Requests.Exhibition.Meeting;
using Shared.Responses.Exhibition.Meeting;
using Shared.Wrapper;

namespace Presentation.Client.Infrastructure.Managers.Meeting
{
public interface IMeetingManager : IManager
{
    Task<IResult<JoinMeetingResponse>> JoinMeetingAsync(JoinMeetingRequest request);
    Task<IResult<PaginatedList<MeetingResponse>>> GetAllAsync(int page, int size);
    Task<IResult<PaginatedList<MyMeetingResponse>>> GetAllMyMeetingsAsync(int page, int size);
    Task<IResult<MeetingResponse>> GetByIdAsync(int Id);
    /// <summary>
    /// A single AddEdit call takes the request in both cases, where most other managers split it
    /// into separate Add and Edit calls.
    /// </summary>
    Task<IResult<string>> AddEditAsync(MeetingRequest request);
    Task<IResult<string>> DeleteAsync(int Id);
}
}

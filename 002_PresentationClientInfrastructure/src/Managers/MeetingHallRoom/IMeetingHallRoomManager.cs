/*
 * Declares the client-side calls for rooms within a meeting hall, with listing scoped by hall id.
 */
using System.Threading.Tasks;
using Shared.Requests.Exhibition.MeetingHallRoom;
using Shared.Responses.Exhibition.MeetingHallRoom;
using Shared.Wrapper;

namespace Presentation.Client.Infrastructure.Managers.MeetingHallRoom
{
public interface IMeetingHallRoomManager : IManager
{
    Task<IResult<PaginatedList<MeetingHallRoomResponse>>> GetAllAsync(int page, int size, int hallId);
    Task<IResult<MeetingHallRoomResponse>> GetByIdAsync(int Id);
    /// <summary>
    /// Adding takes the hall id apart from the request, while editing takes only the request.
    /// </summary>
    Task<IResult<string>> AddAsync(MeetingHallRoomRequest request, int hallId);
    Task<IResult<string>> EditAsync(MeetingHallRoomRequest request);
    Task<IResult<string>> DeleteAsync(int Id);
}
}

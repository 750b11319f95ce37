/*
 * Declares the client-side calls for meeting halls: paged listing by page and size, lookup by id,
 * and add, edit and delete calls whose results carry a string.
 */
using System.Threading.Tasks;
using Shared.Requests.Exhibition.MeetingHall;
using Shared.Responses.Exhibition.MeetingHall;
using Shared.Wrapper;

namespace Presentation.Client.Infrastructure.Managers.MeetingHall
{
public interface IMeetingHallManager : IManager
{
    Task<IResult<PaginatedList<MeetingHallResponse>>> GetAllAsync(int page, int size);
    Task<IResult<MeetingHallResponse>> GetByIdAsync(int Id);
    Task<IResult<string>> AddAsync(MeetingHallRequest request);
    Task<IResult<string>> EditAsync(MeetingHallRequest request);
    Task<IResult<string>> DeleteAsync(int Id);
}
}

/*
 * Declares the client-side calls for job positions: paged listing by page and size, lookup by id,
 * and add, edit and delete calls whose results carry a string.
 */
using System.Threading.Tasks;
using Shared.Requests.Exhibition.JobPosition;
using Shared.Responses.Exhibition.JobPosition;
using Shared.Wrapper;

namespace Presentation.Client.Infrastructure.Managers.JobPosition
{
public interface IJobPositionManager : IManager
{
    Task<IResult<PaginatedList<JobPositionResponse>>> GetAllAsync(int page, int size);
    Task<IResult<JobPositionResponse>> GetByIdAsync(int Id);
    Task<IResult<string>> AddAsync(JobPositionRequest request);
    Task<IResult<string>> EditAsync(JobPositionRequest request);
    Task<IResult<string>> DeleteAsync(int Id);
}
}

/*
 * Declares the client-side calls for programs: paged listing by page and size, lookup by id, and
 * add, edit and delete calls whose results carry a string.
 */
using System.Threading.Tasks;
using Shared.Requests.Exhibition.Program;
using Shared.Responses.Exhibition.Program;
using Shared.Wrapper;

namespace Presentation.Client.Infrastructure.Managers.Form
{
public interface IProgramManager : IManager
{
    Task<IResult<PaginatedList<ProgramResponse>>> GetAllAsync(int page, int size);
    Task<IResult<ProgramResponse>> GetByIdAsync(int Id);
    Task<IResult<string>> AddAsync(ProgramRequest request);
    Task<IResult<string>> EditAsync(ProgramRequest request);
    Task<IResult<string>> DeleteAsync(int Id);
}
}

/*
 * Declares the client-side calls for Dalsatec records: paged listing, lookup by id, and add, edit
 * and delete.
 */
using System.Threading.Tasks;
using Shared.Requests.Exhibition.Dalsatec;
using Shared.Responses.Exhibition.Dalsatec;
using Shared.Wrapper;

namespace Presentation.Client.Infrastructure.Managers.Dalsatec
{
public interface IDalsatecManager : IManager
{
    /// <summary>
    /// The listing takes a name string along with page and size.
    /// </summary>
    Task<IResult<PaginatedList<DalsatecResponse>>> GetAllAsync(int page, int size, string name);
    Task<IResult<DalsatecResponse>> GetByIdAsync(int Id);
    Task<IResult<string>> AddAsync(DalsatecRequest request);
    Task<IResult<string>> EditAsync(DalsatecRequest request);
    Task<IResult<string>> DeleteAsync(int Id);
}
}

/*
 * Declares the client-side calls for pages: a paged listing that also takes a name, lookup by id,
 * and add, edit and delete.
 */
using System.Threading.Tasks;
using Shared.Requests.Exhibition.Page;
using Shared.Responses.Exhibition.Page;
using Shared.Wrapper;

namespace Presentation.Client.Infrastructure.Managers.Page
{
public interface IPageManager : IManager
{
    Task<IResult<PaginatedList<PageResponse>>> GetAllAsync(int page, int size, string name);
    Task<IResult<PageResponse>> GetByIdAsync(int Id);
    Task<IResult<string>> AddAsync(PageRequest request);
    Task<IResult<string>> EditAsync(PageRequest request);
    Task<IResult<string>> DeleteAsync(int Id);
}
}

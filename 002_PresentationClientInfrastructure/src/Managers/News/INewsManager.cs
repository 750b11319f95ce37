/*
 * Declares the client-side calls for news: a paged listing that also takes a name, lookup by id,
 * and add, edit and delete.
 */
using System.Threading.Tasks;
using Shared.Requests.Exhibition.News;
using Shared.Responses.Exhibition.News;
using Shared.Wrapper;

namespace Presentation.Client.Infrastructure.Managers.News
{
public interface INewsManager : IManager
{
    Task<IResult<PaginatedList<NewsResponse>>> GetAllAsync(int page, int size, string name);
    Task<IResult<NewsResponse>> GetByIdAsync(int Id);
    Task<IResult<string>> AddAsync(NewsRequest request);
    Task<IResult<string>> EditAsync(NewsRequest request);
    Task<IResult<string>> DeleteAsync(int Id);
}
}

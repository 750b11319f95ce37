/*
 * FAQ entries: a paged list filtered by name, a lookup by id, and add, edit and delete returning
 * string results. Registration happens through IManager.
 */
using Shared.Requests.Exhibition.Faq;
using Shared.Responses.Exhibition.Faq;
using Shared.Wrapper;

namespace Presentation.Client.Infrastructure.Managers.Faq;

public interface IFaqManager : IManager
{
    Task<IResult<PaginatedList<FaqResponse>>> GetAllAsync(int page, int size, string name);
    Task<IResult<FaqResponse>> GetByIdAsync(int Id);
    Task<IResult<string>> AddAsync(FaqRequest request);
    Task<IResult<string>> EditAsync(FaqRequest request);
    Task<IResult<string>> DeleteAsync(int Id);
}

/*
 * Discount codes: a paged list filtered by name, code, capacity and percent, with the last two
 * passed as strings. Also a lookup by id and add, edit and delete with string results, registered
 * through IManager.
 */
using Shared.Requests.Exhibition.DiscountCode;
using Shared.Responses.Exhibition.DiscountCode;
using Shared.Wrapper;

namespace Presentation.Client.Infrastructure.Managers.Form;

public interface IDiscountCodeManager : IManager
{
    Task<IResult<PaginatedList<GetAllDiscountCodeResponse>>> GetAllAsync(int page, int size, string name, string code, string hasCapacity,string percent);
    Task<IResult<DiscountCodeResponse>> GetByIdAsync(int Id);
    Task<IResult<string>> AddAsync(DiscountCodeRequest request);
    Task<IResult<string>> EditAsync(DiscountCodeRequest request);
    Task<IResult<string>> DeleteAsync(int Id);
}

/*
 * Fields: a paged list filtered by name, a lookup by id, and add, edit and delete with string
 * results. Extending IManager gets the implementation registered automatically.
 */
using Shared.Requests.Exhibition.Field;
using Shared.Responses.Exhibition.Field;
using Shared.Wrapper;

namespace Presentation.Client.Infrastructure.Managers.Field;

public interface IFieldManager : IManager
{
    Task<IResult<PaginatedList<FieldResponse>>> GetAllAsync(int page, int size, string name);
    Task<IResult<FieldResponse>> GetByIdAsync(int Id);
    Task<IResult<string>> AddAsync(FieldRequest request);
    Task<IResult<string>> EditAsync(FieldRequest request);
    Task<IResult<string>> DeleteAsync(int Id);
}

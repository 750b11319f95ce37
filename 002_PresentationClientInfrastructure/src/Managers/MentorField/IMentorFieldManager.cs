/*
 * Declares the client-side calls for mentor fields: paged listing by page and size, lookup by id,
 * and add, edit and delete calls whose results carry a string.
 */
using System.Threading.Tasks;
using Shared.Requests.Exhibition.MentorField;
using Shared.Responses.Exhibition.MentorField;
using Shared.Wrapper;

namespace Presentation.Client.Infrastructure.Managers.MentorField
{
public interface IMentorFieldManager : IManager
{
    Task<IResult<PaginatedList<MentorFieldResponse>>> GetAllAsync(int page, int size);
    Task<IResult<MentorFieldResponse>> GetByIdAsync(int Id);
    Task<IResult<string>> AddAsync(MentorFieldRequest request);
    Task<IResult<string>> EditAsync(MentorFieldRequest request);
    Task<IResult<string>> DeleteAsync(int Id);
}
}

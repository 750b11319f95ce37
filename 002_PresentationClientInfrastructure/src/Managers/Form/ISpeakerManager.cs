/*
 * Declares the client-side calls for speakers: a paged listing that also takes a search string,
 * lookup by id, and add, edit and delete calls whose results carry a string.
 */
using System.Threading.Tasks;
using Shared.Requests.Exhibition.Speaker;
using Shared.Responses.Exhibition.Speaker;
using Shared.Wrapper;

namespace Presentation.Client.Infrastructure.Managers.Form
{
public interface ISpeakerManager : IManager
{
    Task<IResult<PaginatedList<SpeakerResponse>>> GetAllAsync(int page, int size,string search);
    Task<IResult<SpeakerResponse>> GetByIdAsync(int Id);
    Task<IResult<string>> AddAsync(SpeakerRequest request);
    Task<IResult<string>> EditAsync(SpeakerRequest request);
    Task<IResult<string>> DeleteAsync(int Id);
}
}

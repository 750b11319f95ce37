/*
 * Declares the client-side calls for locations: paged listing by page and size, lookup by id, and
 * add, edit and delete calls whose results carry a string.
 */
using System.Threading.Tasks;
using Shared.Requests.Exhibition.Location;
using Shared.Responses.Exhibition.Location;
using Shared.Wrapper;

namespace Presentation.Client.Infrastructure.Managers.Location
{
public interface ILocationManager : IManager
{
    Task<IResult<PaginatedList<LocationResponse>>> GetAllAsync(int page, int size);
    Task<IResult<LocationResponse>> GetByIdAsync(int Id);
    Task<IResult<string>> AddAsync(LocationRequest request);
    Task<IResult<string>> EditAsync(LocationRequest request);
    Task<IResult<string>> DeleteAsync(int Id);
}
}

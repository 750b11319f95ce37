/*
 * Bootcamp registration calls: a paged list, a lookup by id, and add, edit and delete with plain
 * results. Extending IManager gets the implementation registered automatically.
 */
using Shared.Requests.Exhibition.BootcampRegistration;
using Shared.Responses.Exhibition.BootcampRegistration;
using Shared.Wrapper;

namespace Presentation.Client.Infrastructure.Managers.BootcampRegistration;

public interface IBootcampRegistrationManager : IManager
{
    Task<IResult<PaginatedList<BootcampRegistrationResponse>>> GetAllAsync(int page, int size);
    Task<IResult<BootcampRegistrationResponse>> GetByIdAsync(int Id);
    Task<IResult> AddAsync(BootcampRegistrationRequest request);
    Task<IResult> EditAsync(BootcampRegistrationRequest request);
    Task<IResult> DeleteAsync(int Id);
}

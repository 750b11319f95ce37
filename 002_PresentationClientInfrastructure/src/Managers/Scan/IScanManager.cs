/*
 * Declares the client-side contract for scanning: a paged user lookup filtered by a query string,
 * and a scan call returning ScanUserResponse.
 */
using Shared.Requests.Exhibition.Scan;
using Shared.Responses.Exhibition.Scan;
using Shared.Wrapper;

namespace Presentation.Client.Infrastructure.Managers.Scan;

public interface IScanManager : IManager
{
    Task<IResult<PaginatedList<UserFilterResponse>>> GetUsersFilterAsync(int page, int size, string query);
    Task<IResult<ScanUserResponse>> ScanUserAsync(ScanUserRequest request);
}

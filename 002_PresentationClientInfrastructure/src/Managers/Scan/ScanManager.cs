/*
 * Client for scanning: it searches users by a query into a paged list and posts a scan request for
 * a user. Both calls go through the injected HttpClient, and their replies are wrapped as IResult.
 */
using Presentation.Client.Infrastructure.Extensions;
using Presentation.Client.Infrastructure.Routes;
using Shared.Requests.Exhibition.Scan;
using Shared.Responses.Exhibition.Scan;
using Shared.Wrapper;
using System.Net.Http.Json;

namespace Presentation.Client.Infrastructure.Managers.Scan;

public class ScanManager : IScanManager
{
    private readonly HttpClient _httpClient;

    public ScanManager(HttpClient httpClient)
    {
        _httpClient = httpClient;
    }

    public async Task<IResult<PaginatedList<UserFilterResponse>>> GetUsersFilterAsync(int page, int size, string query)
    {
        var response = await _httpClient.GetAsync(ScanEndpoint.GetUsers(page, size, query));

        return await response.To<PaginatedList<UserFilterResponse>>();
    }

    public async Task<IResult<ScanUserResponse>> ScanUserAsync(ScanUserRequest request)
    {
        // Unlike the add calls in the other managers, the reply is read as a typed
        // ScanUserResponse instead of a message string.
        var response = await _httpClient.PostAsJsonAsync(ScanEndpoint.ScanUser, request);

        return await response.To<ScanUserResponse>();
    }
}

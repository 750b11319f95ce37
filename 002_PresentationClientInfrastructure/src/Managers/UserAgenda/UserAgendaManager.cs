/*
 * Calls the user agenda HTTP endpoints through the injected HttpClient. Listing is paged through
 * UserAgendaEndpoint.GetAll, and adding posts the request as JSON. Each response is turned into an
 * IResult by the shared extension methods: a typed page for the list and a string result for
 * writes.
 */
using Presentation.Client.Infrastructure.Extensions;
using Presentation.Client.Infrastructure.Routes;
using Shared.Requests.Exhibition.UserAgenda;
using Shared.Responses.Exhibition.UserAgenda;
using Shared.Wrapper;
using System.Net.Http.Json;

namespace Presentation.Client.Infrastructure.Managers.UserAgenda;
public class UserAgendaManager : IUserAgendaManager, IManager
{
    private readonly HttpClient _httpClient;

    public UserAgendaManager(HttpClient httpClient)
    {
        _httpClient = httpClient;
    }

    public async Task<IResult<PaginatedList<UserAgendaResponse>>> GetAllAsync(int page, int size)
    {
        var response = await _httpClient.GetAsync(UserAgendaEndpoint.GetAll(page, size));
        return await response.To<PaginatedList<UserAgendaResponse>>();
    }
    public async Task<IResult<string>> AddAsync(UserAgendaRequest request)
    {
        var response = await _httpClient.PostAsJsonAsync(UserAgendaEndpoint.Add, request);
        return await response.ToResult<string>();
    }

    public async Task<IResult<string>> DeleteAsync(int Id)
    {
        // The id is appended as a path segment, so Id 7 gives "{Remove}/7".
        var response = await _httpClient.DeleteAsync($"{UserAgendaEndpoint.Remove}/{Id}");
        return await response.ToResult<string>();
    }
}

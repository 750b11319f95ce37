/*
 * Wraps the UGC HTTP endpoints for the client. Each method sends one request through the injected
 * HttpClient to a route built from UgcEndpoint, then turns the response into an IResult with the
 * shared extension methods. Reads use To<T> for a typed payload, while add, edit and delete use
 * ToResult<string>.
 */
using Presentation.Client.Infrastructure.Extensions;
using Presentation.Client.Infrastructure.Routes;
using Shared.Requests.Exhibition.Ugc;
using Shared.Responses.Exhibition.Ugc;
using Shared.Wrapper;
using System.Net.Http.Json;

namespace Presentation.Client.Infrastructure.Managers.Ugc;
public class UgcManager : IUgcManager, IManager
{
    private readonly HttpClient _httpClient;

    public UgcManager(HttpClient httpClient)
    {
        _httpClient = httpClient;
    }

    public async Task<IResult<PaginatedList<UgcResponse>>> GetAllAsync(int page, int size, string? name)
    {
        // The optional name is passed to GetAll as given, null included, along with the page and
        // size.
        var response = await _httpClient.GetAsync(UgcEndpoint.GetAll(page, size, name));
        return await response.To<PaginatedList<UgcResponse>>();
    }

    public async Task<IResult<UgcResponse>> GetByIdAsync(int Id)
    {
        // The id becomes a path segment after the GetById route, so Id 5 gives "{GetById}/5".
        var response = await _httpClient.GetAsync($"{UgcEndpoint.GetById}/{Id}");
        return await response.To<UgcResponse>();
    }

    public async Task<IResult<string>> AddAsync(UgcRequest request)
    {
        var response = await _httpClient.PostAsJsonAsync(UgcEndpoint.Add, request);
        return await response.ToResult<string>();
    }

    public async Task<IResult<string>> EditAsync(UgcRequest request)
    {
        // The route takes its id from request.Id, so the request must carry the id of the item
        // being edited. The whole request is also sent as the JSON body.
        var response = await _httpClient.PutAsJsonAsync($"{UgcEndpoint.Edit}/{request.Id}", request);
        return await response.ToResult<string>();
    }

    public async Task<IResult<string>> DeleteAsync(int Id)
    {
        var response = await _httpClient.DeleteAsync($"{UgcEndpoint.Remove}/{Id}");
        return await response.ToResult<string>();
    }
}

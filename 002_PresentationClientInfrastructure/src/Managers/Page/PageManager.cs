/*
 * Client for the page HTTP API: each call issues one request on the injected HttpClient and
 * converts the reply into an IResult with the To<T> or ToResult extension. GetAllAsync passes
 * page, size and name to PageEndpoint.GetAll to build the paged, filtered URL, while the other
 * calls append an id to a fixed endpoint or post to one.
 */
using Presentation.Client.Infrastructure.Extensions;
using Presentation.Client.Infrastructure.Routes;
using Shared.Requests.Exhibition.Page;
using Shared.Responses.Exhibition.Page;
using Shared.Wrapper;
using System.Net.Http.Json;

namespace Presentation.Client.Infrastructure.Managers.Page;

public class PageManager : IPageManager
{
    private readonly HttpClient _httpClient;

    public PageManager(HttpClient httpClient)
    {
        _httpClient = httpClient;
    }

    public async Task<IResult<PaginatedList<PageResponse>>> GetAllAsync(int page, int size, string name)
    {
        var response = await _httpClient.GetAsync(PageEndpoint.GetAll(page, size, name));

        return await response.To<PaginatedList<PageResponse>>();
    }

    public async Task<IResult<PageResponse>> GetByIdAsync(int Id)
    {
        // Id 5 yields {GetById}/5, and the response is read as one PageResponse.
        var response = await _httpClient.GetAsync($"{PageEndpoint.GetById}/{Id}");

        return await response.To<PageResponse>();
    }

    public async Task<IResult<string>> AddAsync(PageRequest request)
    {
        var response = await _httpClient.PostAsJsonAsync(PageEndpoint.Add, request);

        return await response.ToResult();
    }

    public async Task<IResult<string>> EditAsync(PageRequest request)
    {
        // Uses PUT with request.Id in the route as well as in the JSON body.
        var response = await _httpClient.PutAsJsonAsync($"{PageEndpoint.Edit}/{request.Id}", request);

        return await response.ToResult();
    }

    public async Task<IResult<string>> DeleteAsync(int Id)
    {
        var response = await _httpClient.DeleteAsync($"{PageEndpoint.Remove}/{Id}");

        return await response.ToResult();
    }
}

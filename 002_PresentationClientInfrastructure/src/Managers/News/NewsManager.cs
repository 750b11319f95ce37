/*
 * Wraps the news HTTP API for the client. Each method sends one request through the injected
 * HttpClient and passes the HttpResponseMessage to the To<T> or ToResult extension, which wraps it
 * in an IResult. Reads return typed data, while add, edit and delete return IResult<string>.
 */
using Presentation.Client.Infrastructure.Extensions;
using Presentation.Client.Infrastructure.Routes;
using Shared.Requests.Exhibition.News;
using Shared.Responses.Exhibition.News;
using Shared.Wrapper;
using System.Net.Http.Json;

namespace Presentation.Client.Infrastructure.Managers.News;

public class NewsManager : INewsManager
{
    /// <summary>
    /// Never disposed here; its base address, headers and lifetime belong to whoever supplies it.
    /// </summary>
    private readonly HttpClient _httpClient;

    public NewsManager(HttpClient httpClient)
    {
        _httpClient = httpClient;
    }

    public async Task<IResult<PaginatedList<NewsResponse>>> GetAllAsync(int page, int size, string name)
    {
        var response = await _httpClient.GetAsync(NewsEndpoint.GetAll(page, size, name));

        return await response.To<PaginatedList<NewsResponse>>();
    }

    public async Task<IResult<NewsResponse>> GetByIdAsync(int Id)
    {
        var response = await _httpClient.GetAsync($"{NewsEndpoint.GetById}/{Id}");

        return await response.To<NewsResponse>();
    }

    public async Task<IResult<string>> AddAsync(NewsRequest request)
    {
        var response = await _httpClient.PostAsJsonAsync(NewsEndpoint.Add, request);

        return await response.ToResult();
    }

    public async Task<IResult<string>> EditAsync(NewsRequest request)
    {
        // The id goes both in the route and in the body, so request.Id = 7 targets {Edit}/7.
        var response = await _httpClient.PutAsJsonAsync($"{NewsEndpoint.Edit}/{request.Id}", request);

        return await response.ToResult();
    }

    public async Task<IResult<string>> DeleteAsync(int Id)
    {
        var response = await _httpClient.DeleteAsync($"{NewsEndpoint.Remove}/{Id}");

        return await response.ToResult();
    }
}

/*
 * Client for the snack HTTP API covering list, fetch, add, edit and delete, each one request on
 * the injected HttpClient whose reply the To<T> or ToResult extension wraps as an IResult.
 * GetAllAsync hands page, size and the search text to SnackEndpoint.GetAll to build the query URL.
 */
using Presentation.Client.Infrastructure.Extensions;
using Presentation.Client.Infrastructure.Routes;
using Shared.Requests.Exhibition.Snack;
using Shared.Responses.Exhibition.Snack;
using Shared.Wrapper;
using System.Net.Http.Json;

namespace Presentation.Client.Infrastructure.Managers.Snack;

public class SnackManager : ISnackManager
{
    /// <summary>
    /// Never disposed here; lifetime and base address stay with whoever supplies the client.
    /// </summary>
    private readonly HttpClient _httpClient;

    public SnackManager(HttpClient httpClient)
    {
        _httpClient = httpClient;
    }

    public async Task<IResult<PaginatedList<SnackResponse>>> GetAllAsync(int page, int size, string search)
    {
        var response = await _httpClient.GetAsync(SnackEndpoint.GetAll(page, size, search));

        return await response.To<PaginatedList<SnackResponse>>();
    }

    public async Task<IResult<SnackResponse>> GetByIdAsync(int Id)
    {
        var response = await _httpClient.GetAsync($"{SnackEndpoint.GetById}/{Id}");

        return await response.To<SnackResponse>();
    }

    public async Task<IResult<string>> AddAsync(SnackRequest request)
    {
        var response = await _httpClient.PostAsJsonAsync(SnackEndpoint.Add, request);

        return await response.ToResult();
    }

    public async Task<IResult<string>> EditAsync(SnackRequest request)
    {
        // With request.Id = 3 this sends PUT to {Edit}/3, with the whole request as JSON.
        var response = await _httpClient.PutAsJsonAsync($"{SnackEndpoint.Edit}/{request.Id}", request);

        return await response.ToResult();
    }

    public async Task<IResult<string>> DeleteAsync(int Id)
    {
        var response = await _httpClient.DeleteAsync($"{SnackEndpoint.Remove}/{Id}");

        return await response.ToResult();
    }
}

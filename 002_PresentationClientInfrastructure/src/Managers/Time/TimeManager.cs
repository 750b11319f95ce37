/*
 * Client for the time-slot HTTP API: paged listing with reservation filters, lookup by id, the
 * current user's slot, add, edit, delete and cancel. Each method makes one request on the injected
 * HttpClient and wraps the reply as an IResult via the To<T> or ToResult extension.
 */
using Presentation.Client.Infrastructure.Extensions;
using Presentation.Client.Infrastructure.Routes;
using Shared.Requests.Exhibition.Time;
using Shared.Responses.Exhibition.Booth;
using Shared.Responses.Exhibition.Time;
using Shared.Wrapper;
using System.Net.Http.Json;

namespace Presentation.Client.Infrastructure.Managers.Time;

public class TimeManager : ITimeManager
{
    private readonly HttpClient _httpClient;

    public TimeManager(HttpClient httpClient)
    {
        _httpClient = httpClient;
    }

    public async Task<IResult<PaginatedList<TimeResponse>>> GetAllAsync(int page, int size, bool? onlyReserved, bool? onlyFree)
    {
        // Both flags are nullable and are passed as they are to TimeEndpoint.GetAll to build the
        // URL.
        var response = await _httpClient.GetAsync(TimeEndpoint.GetAll(page, size, onlyReserved, onlyFree));

        return await response.To<PaginatedList<TimeResponse>>();
    }

    public async Task<IResult<TimeResponse>> GetByIdAsync(int Id)
    {
        var response = await _httpClient.GetAsync($"{TimeEndpoint.GetById}/{Id}");

        return await response.To<TimeResponse>();
    }

    public async Task<IResult<UserInterViewTimeResponse>> GetUserTimeAsync()
    {
        // Sent as a POST that takes no caller input; JsonContent.Create serializes the string "{}"
        // as a JSON string value, which becomes the request body.
        var response = await _httpClient.PostAsync(TimeEndpoint.GetUserTime, JsonContent.Create("{}"));

        return await response.To<UserInterViewTimeResponse>();
    }

    public async Task<IResult<string>> AddAsync(TimeRequest request)
    {
        var response = await _httpClient.PostAsJsonAsync(TimeEndpoint.Add, request);

        return await response.ToResult();
    }

    public async Task<IResult<string>> EditAsync(TimeRequest request)
    {
        // Edits use PATCH, with the request serialized by JsonContent.Create and its Id in the
        // route.
        var response = await _httpClient.PatchAsync($"{TimeEndpoint.Edit}/{request.Id}", JsonContent.Create(request));

        return await response.ToResult();
    }

    public async Task<IResult<string>> DeleteAsync(int Id)
    {
        var response = await _httpClient.DeleteAsync($"{TimeEndpoint.Remove}/{Id}");

        return await response.ToResult();
    }

    public async Task<IResult<string>> CancelAsync(int Id)
    {
        // The route is built from the id through TimeEndpoint.Cancel, whereas DeleteAsync appends
        // the id to Remove; both send DELETE.
        var response = await _httpClient.DeleteAsync($"{TimeEndpoint.Cancel(Id)}");

        return await response.ToResult();
    }
}

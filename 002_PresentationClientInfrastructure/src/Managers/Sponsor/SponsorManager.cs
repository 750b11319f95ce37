/*
 * Client for the sponsor HTTP API: each method makes one request through the injected HttpClient
 * and wraps the reply as an IResult via the To<T> or ToResult extension. Listing is paged by page
 * and size only, with no text filter, while single lookups, edits and deletes address a sponsor by
 * an id appended to the route.
 */
using Presentation.Client.Infrastructure.Extensions;
using Presentation.Client.Infrastructure.Routes;
using Shared.Requests.Exhibition.Sponsor;
using Shared.Responses.Exhibition.Sponsor;
using Shared.Wrapper;
using System.Net.Http.Json;

namespace Presentation.Client.Infrastructure.Managers.Sponsor;

public class SponsorManager : ISponsorManager
{
    private readonly HttpClient _httpClient;

    public SponsorManager(HttpClient httpClient)
    {
        _httpClient = httpClient;
    }

    public async Task<IResult<PaginatedList<SponsorResponse>>> GetAllAsync(int page, int size)
    {
        var response = await _httpClient.GetAsync(SponsorEndpoint.GetAll(page, size));

        return await response.To<PaginatedList<SponsorResponse>>();
    }

    public async Task<IResult<SponsorResponse>> GetByIdAsync(int Id)
    {
        var response = await _httpClient.GetAsync($"{SponsorEndpoint.GetById}/{Id}");

        return await response.To<SponsorResponse>();
    }

    public async Task<IResult<string>> AddAsync(SponsorRequest request)
    {
        // The request is serialized as JSON for the POST body.
        var response = await _httpClient.PostAsJsonAsync(SponsorEndpoint.Add, request);

        return await response.ToResult();
    }

    public async Task<IResult<string>> EditAsync(SponsorRequest request)
    {
        var response = await _httpClient.PutAsJsonAsync($"{SponsorEndpoint.Edit}/{request.Id}", request);

        return await response.ToResult();
    }

    public async Task<IResult<string>> DeleteAsync(int Id)
    {
        // Id 12 sends DELETE to {Remove}/12, and the outcome comes back as IResult<string>.
        var response = await _httpClient.DeleteAsync($"{SponsorEndpoint.Remove}/{Id}");

        return await response.ToResult();
    }
}

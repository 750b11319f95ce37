/*
 * Client for the sponsor category HTTP API covering paged listing, lookup by id, add, edit and
 * delete. Each is a single call on the injected HttpClient whose reply becomes an IResult through
 * the To<T> or ToResult extension. Edits go out as PATCH rather than PUT, so the server route has
 * to accept that verb.
 */
using Presentation.Client.Infrastructure.Extensions;
using Presentation.Client.Infrastructure.Routes;
using Shared.Requests.Exhibition.SponsorCategory;
using Shared.Responses.Exhibition.SponsorCategory;
using Shared.Wrapper;
using System.Net.Http.Json;

namespace Presentation.Client.Infrastructure.Managers.SponsorCategory;

public class SponsorCategoryManager : ISponsorCategoryManager
{
    private readonly HttpClient _httpClient;

    public SponsorCategoryManager(HttpClient httpClient)
    {
        _httpClient = httpClient;
    }

    public async Task<IResult<PaginatedList<SponsorCategoryResponse>>> GetAllAsync(int page, int size)
    {
        // Only page and size reach SponsorCategoryEndpoint.GetAll; there is no search filter.
        var response = await _httpClient.GetAsync(SponsorCategoryEndpoint.GetAll(page, size));

        return await response.To<PaginatedList<SponsorCategoryResponse>>();
    }

    public async Task<IResult<SponsorCategoryResponse>> GetByIdAsync(int Id)
    {
        var response = await _httpClient.GetAsync($"{SponsorCategoryEndpoint.GetById}/{Id}");

        return await response.To<SponsorCategoryResponse>();
    }

    public async Task<IResult<string>> AddAsync(SponsorCategoryRequest request)
    {
        var response = await _httpClient.PostAsJsonAsync(SponsorCategoryEndpoint.Add, request);

        return await response.ToResult();
    }

    public async Task<IResult<string>> EditAsync(SponsorCategoryRequest request)
    {
        // JsonContent.Create serializes the request as the PATCH body, and with request.Id = 4 the
        // target is {Edit}/4.
        var response = await _httpClient.PatchAsync($"{SponsorCategoryEndpoint.Edit}/{request.Id}", JsonContent.Create(request));

        return await response.ToResult();
    }

    public async Task<IResult<string>> DeleteAsync(int Id)
    {
        var response = await _httpClient.DeleteAsync($"{SponsorCategoryEndpoint.Remove}/{Id}");

        return await response.ToResult();
    }
}

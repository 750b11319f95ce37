/*
 * Calls the user booth favorite HTTP endpoints through the injected HttpClient and maps each
 * response to an IResult: a typed page for the list and a string result for add and delete. Unlike
 * the string-joined routes used elsewhere, the add and remove routes here come from
 * UserBoothFavoriteEndpoint methods that take the id.
 */
using Presentation.Client.Infrastructure.Extensions;
using Presentation.Client.Infrastructure.Routes;
using Shared.Requests.Exhibition.UserBoothFavorite;
using Shared.Responses.Exhibition.UserBoothFavorite;
using Shared.Wrapper;
using System.Net.Http.Json;

namespace Presentation.Client.Infrastructure.Managers.UserBoothFavorite;
public class UserBoothFavoriteManager : IUserBoothFavoriteManager, IManager
{
    private readonly HttpClient _httpClient;
    public UserBoothFavoriteManager(
        HttpClient httpClient
    )
    {
        _httpClient = httpClient;
    }

    public async Task<IResult<PaginatedList<UserBoothFavoriteResponse>>> GetAllAsync(int page, int size)
    {
        var response = await _httpClient.GetAsync(UserBoothFavoriteEndpoint.GetAll(page, size));
        return await response.To<PaginatedList<UserBoothFavoriteResponse>>();
    }

    public async Task<IResult<string>> AddAsync(UserBoothFavoriteRequest request)
    {
        // The route is built from request.Id, and the same request is also posted as the JSON
        // body, so the id travels in both.
        var response = await _httpClient.PostAsJsonAsync(UserBoothFavoriteEndpoint.Add(request.Id), request);
        return await response.ToResult<string>();
    }
    public async Task<IResult<string>> DeleteAsync(int Id)
    {
        // The Remove route is built from the id, with no request body sent.
        var response = await _httpClient.DeleteAsync(UserBoothFavoriteEndpoint.Remove(Id));
        return await response.ToResult<string>();
    }
}

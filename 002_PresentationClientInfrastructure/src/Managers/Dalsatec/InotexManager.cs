/*
 * Wraps the server's Inotex endpoints as async calls over one injected HttpClient. Each method
 * builds a route from InotexEndpoint, sends one request and passes the reply to a response
 * extension that turns it into an IResult. The paged list and single-item reads use To<T>, while
 * add, edit and delete use ToResult<string>.
 */
using Presentation.Client.Infrastructure.Extensions;
using Presentation.Client.Infrastructure.Routes;
using Shared.Requests.Exhibition.Inotex;
using Shared.Responses.Exhibition.Inotex;
using Shared.Wrapper;
using System.Net.Http;
using System.Net.Http.Json;
using System.Threading.Tasks;

namespace Presentation.Client.Infrastructure.Managers.Dalsatec;
public class InotexManager : IInotexManager
{
    private readonly HttpClient _httpClient;
    public InotexManager(HttpClient httpClient)
    {
        _httpClient = httpClient;
    }

    public async Task<IResult<PaginatedList<InotexResponse>>> GetAllAsync(int page, int size, string name)
    {
        // Paging values and the name filter go to InotexEndpoint.GetAll, which builds the query
        // route from them.
        var response = await _httpClient.GetAsync(InotexEndpoint.GetAll(page, size, name));
        return await response.To<PaginatedList<InotexResponse>>();
    }

    public async Task<IResult<InotexResponse>> GetByIdAsync(int Id)
    {
        var response = await _httpClient.GetAsync(InotexEndpoint.GetById + "/" + Id);
        return await response.To<InotexResponse>();
    }

    public async Task<IResult<string>> AddAsync(InotexRequest request)
    {
        var response = await _httpClient.PostAsJsonAsync(InotexEndpoint.Add, request);
        return await response.ToResult<string>();
    }

    public async Task<IResult<string>> EditAsync(InotexRequest request)
    {
        // The route id comes from request.Id, so an edit needs Id set in the body too; for
        // example, Id 7 gives the Edit route followed by "/7".
        var response = await _httpClient.PutAsJsonAsync(InotexEndpoint.Edit + "/" + request.Id, request);
        return await response.ToResult<string>();
    }

    public async Task<IResult<string>> DeleteAsync(int Id)
    {
        var response = await _httpClient.DeleteAsync(InotexEndpoint.Remove + "/" + Id);
        return await response.ToResult<string>();
    }
}

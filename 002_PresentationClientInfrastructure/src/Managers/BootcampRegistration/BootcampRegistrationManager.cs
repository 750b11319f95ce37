/*
 * Calls the backend's bootcamp registration endpoints, one HTTP request per method, through the
 * scoped HttpClient that carries the Bearer header. Each response becomes a result via To or
 * ToResult, so a non-success status comes back as a failed result with its title rather than as an
 * exception.
 */
using Presentation.Client.Infrastructure.Extensions;
using Presentation.Client.Infrastructure.Routes;
using Shared.Requests.Exhibition.BootcampRegistration;
using Shared.Responses.Exhibition.BootcampRegistration;
using Shared.Wrapper;
using System.Net.Http.Json;

namespace Presentation.Client.Infrastructure.Managers.BootcampRegistration;

public class BootcampRegistrationManager : IBootcampRegistrationManager
{
    private readonly HttpClient _httpClient;

    public BootcampRegistrationManager(HttpClient httpClient)
    {
        _httpClient = httpClient;
    }

    public async Task<IResult<PaginatedList<BootcampRegistrationResponse>>> GetAllAsync(int page, int size)
        => await (await _httpClient.GetAsync(BootcampRegistrationEndpoint.GetAll(page, size))).To<PaginatedList<BootcampRegistrationResponse>>();

    public async Task<IResult<BootcampRegistrationResponse>> GetByIdAsync(int Id)
        => await (await _httpClient.GetAsync(BootcampRegistrationEndpoint.GetById + "/" + Id)).To<BootcampRegistrationResponse>();

    public async Task<IResult> AddAsync(BootcampRegistrationRequest request)
        => await (await _httpClient.PostAsJsonAsync(BootcampRegistrationEndpoint.Add, request)).ToResult();

    public async Task<IResult> EditAsync(BootcampRegistrationRequest request)
        => await (await _httpClient.PutAsJsonAsync(BootcampRegistrationEndpoint.Edit + "/" + request.Id, request)).ToResult();

    public async Task<IResult> DeleteAsync(int Id)
        => await (await _httpClient.DeleteAsync(BootcampRegistrationEndpoint.Remove + "/" + Id)).ToResult();
}

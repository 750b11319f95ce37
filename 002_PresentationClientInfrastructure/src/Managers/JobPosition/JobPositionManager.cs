/*
 * Gives the client typed access to the job position HTTP API. Each method builds a relative route
 * from JobPositionEndpoint and sends one request through the injected HttpClient. It then passes
 * the response to an extension that yields an IResult: To<T> for reads that return typed data, and
 * ToResult<string> for add, edit and delete. The client is the only state, so calls need no order.
 * Transport failures thrown by HttpClient are not caught here and reach the caller.
 */
using Presentation.Client.Infrastructure.Extensions;
using Presentation.Client.Infrastructure.Routes;
using Shared.Requests.Exhibition.JobPosition;
using Shared.Responses.Exhibition.JobPosition;
using Shared.Wrapper;
using System.Net.Http.Json;

namespace Presentation.Client.Infrastructure.Managers.JobPosition
{
    public class JobPositionManager : IJobPositionManager
    {
        private readonly HttpClient _httpClient;

        public JobPositionManager(HttpClient httpClient)
        {
            _httpClient = httpClient;
        }

        public async Task<IResult<PaginatedList<JobPositionResponse>>> GetAllAsync(int page, int size)
        {
            // page and size go to JobPositionEndpoint.GetAll unchanged; zero or negative values
            // are not checked here.
            var response = await _httpClient.GetAsync(JobPositionEndpoint.GetAll(page, size));
            return await response.To<PaginatedList<JobPositionResponse>>();
        }
        public async Task<IResult<JobPositionResponse>> GetByIdAsync(int Id)
        {
            // The id is appended as a path segment, so Id 7 gives GetById followed by "/7".
            var response = await _httpClient.GetAsync(JobPositionEndpoint.GetById + "/" + Id);
            return await response.To<JobPositionResponse>();
        }

        public async Task<IResult<string>> AddAsync(JobPositionRequest request)
        {
            var response = await _httpClient.PostAsJsonAsync(JobPositionEndpoint.Add, request);
            return await response.ToResult<string>();
        }
        public async Task<IResult<string>> EditAsync(JobPositionRequest request)
        {
            // The id travels twice, in the path and inside the JSON body; a null request throws
            // NullReferenceException here before anything is sent.
            var response = await _httpClient.PutAsJsonAsync(JobPositionEndpoint.Edit + "/" + request.Id, request);
            return await response.ToResult<string>();
        }
        public async Task<IResult<string>> DeleteAsync(int Id)
        {
            var response = await _httpClient.DeleteAsync(JobPositionEndpoint.Remove + "/" + Id);
            return await response.ToResult<string>();
        }
    }
}

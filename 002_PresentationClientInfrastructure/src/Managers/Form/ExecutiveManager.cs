/*
 * Sends executive list, lookup and write requests to the routes built by ExecutiveEndpoint. The
 * list call takes only page and size, with no name filter. Lookups return IResult of
 * ExecutiveResponse, and add, edit and delete return IResult of string. The injected HttpClient is
 * the only state and is shared by all calls.
 */
using System;
using System.Net.Http;
using System.Net.Http.Json;
using System.Threading.Tasks;
using Presentation.Client.Infrastructure.Extensions;
using Presentation.Client.Infrastructure.Routes;
using Shared.Requests.Exhibition.Executive;
using Shared.Responses.Exhibition.Executive;
using Shared.Wrapper;

namespace Presentation.Client.Infrastructure.Managers.Form
{
    public class ExecutiveManager : IExecutiveManager, IManager
    {
        private readonly HttpClient _httpClient;

        public ExecutiveManager(HttpClient httpClient)
        {
            _httpClient = httpClient;
        }


        public async Task<IResult<PaginatedList<ExecutiveResponse>>> GetAllAsync(int page, int size)
        {
            // ExecutiveEndpoint.GetAll receives just the two paging values, so this list can't be
            // narrowed by text.
            var response = await _httpClient.GetAsync(ExecutiveEndpoint.GetAll(page, size));
            var result = await response.To<PaginatedList<ExecutiveResponse>>();
            return result;
        }

        public async Task<IResult<ExecutiveResponse>> GetByIdAsync(int Id)
        {
            // Id 5 requests the GetById route followed by /5.
            var response = await _httpClient.GetAsync(ExecutiveEndpoint.GetById + "/" + Id);
            var result = await response.To<ExecutiveResponse>();
            return result;
        }

        public async Task<IResult<string>> AddAsync(ExecutiveRequest request)
        {
            var response = await _httpClient.PostAsJsonAsync(ExecutiveEndpoint.Add, request);
            return await response.ToResult<string>();
        }

        public async Task<IResult<string>> EditAsync(ExecutiveRequest request)
        {
            // The path id comes from request.Id and the full request is sent as JSON, so both
            // carry the same id.
            var response = await _httpClient.PutAsJsonAsync(ExecutiveEndpoint.Edit + "/" + request.Id, request);
            return await response.ToResult<string>();
        }

        public async Task<IResult<string>> DeleteAsync(int Id)
        {
            // Sent without a body. The outcome of the delete is whatever ToResult reads from the
            // response.
            var response = await _httpClient.DeleteAsync(ExecutiveEndpoint.Remove + "/" + Id);
            return await response.ToResult<string>();
        }
    }
}

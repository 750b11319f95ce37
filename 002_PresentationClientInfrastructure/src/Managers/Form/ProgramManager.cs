/*
 * Turns program paging, lookup, add, edit and delete calls into HTTP requests on routes built by
 * ProgramEndpoint, sent through the injected HttpClient. Each method sends one request and passes
 * the response to an extension method. Calls that return data use To, while add, edit and delete
 * use ToResult<string>. No state is kept beyond the client, so the calls can be made in any order.
 */
using Presentation.Client.Infrastructure.Extensions;
using Presentation.Client.Infrastructure.Routes;
using Shared.Requests.Exhibition.Program;
using Shared.Responses.Exhibition.Program;
using Shared.Wrapper;
using System.Net.Http.Json;

namespace Presentation.Client.Infrastructure.Managers.Form
{
    public class ProgramManager : IProgramManager, IManager
    {
        private readonly HttpClient _httpClient;

        public ProgramManager(HttpClient httpClient)
        {
            _httpClient = httpClient;
        }

        public async Task<IResult<PaginatedList<ProgramResponse>>> GetAllAsync(int page, int size)
        {
            var response = await _httpClient.GetAsync(ProgramEndpoint.GetAll(page, size));
            return await response.To<PaginatedList<ProgramResponse>>();
        }
        public async Task<IResult<ProgramResponse>> GetByIdAsync(int Id)
        {
            // The Id is appended after a slash, so Id 7 requests the GetById route followed by /7.
            var response = await _httpClient.GetAsync(ProgramEndpoint.GetById + "/" + Id);
            return await response.To<ProgramResponse>();
        }
        public async Task<IResult<string>> AddAsync(ProgramRequest request)
        {
            var response = await _httpClient.PostAsJsonAsync(ProgramEndpoint.Add, request);
            return await response.ToResult<string>();
        }
        public async Task<IResult<string>> EditAsync(ProgramRequest request)
        {
            // The Id appears twice: as the last URL segment and, with the rest of the request, in
            // the JSON body.
            var response = await _httpClient.PutAsJsonAsync(ProgramEndpoint.Edit + "/" + request.Id, request);
            return await response.ToResult<string>();
        }
        public async Task<IResult<string>> DeleteAsync(int Id)
        {
            var response = await _httpClient.DeleteAsync(ProgramEndpoint.Remove + "/" + Id);
            return await response.ToResult<string>();
        }
    }
}

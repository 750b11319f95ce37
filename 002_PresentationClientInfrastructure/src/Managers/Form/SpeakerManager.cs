/*
 * Turns speaker paging, lookup, add, edit and delete calls into HTTP requests on routes built by
 * SpeakerEndpoint, sent through the injected HttpClient. Each response goes to the To extension
 * for calls that return data, or to ToResult<string> for add, edit and delete. Paging also carries
 * a search string, and every delete asks for a forced removal.
 */
using Presentation.Client.Infrastructure.Extensions;
using Presentation.Client.Infrastructure.Routes;
using Shared.Requests.Exhibition.Speaker;
using Shared.Responses.Exhibition.Speaker;
using Shared.Wrapper;
using System.Net.Http.Json;

namespace Presentation.Client.Infrastructure.Managers.Form
{
    public class SpeakerManager : ISpeakerManager, IManager
    {
        private readonly HttpClient _httpClient;

        public SpeakerManager(HttpClient httpClient)
        {
            _httpClient = httpClient;
        }

        /// <summary>
        /// Page, size and search are all handed to SpeakerEndpoint.GetAll, which builds the query
        /// URL; nothing here checks their values.
        /// </summary>
        public async Task<IResult<PaginatedList<SpeakerResponse>>> GetAllAsync(int page, int size, string search)
        {
            var response = await _httpClient.GetAsync(SpeakerEndpoint.GetAll(page, size, search));
            return await response.To<PaginatedList<SpeakerResponse>>();
        }
        public async Task<IResult<SpeakerResponse>> GetByIdAsync(int Id)
        {
            var response = await _httpClient.GetAsync(SpeakerEndpoint.GetById + "/" + Id);
            return await response.To<SpeakerResponse>();
        }
        public async Task<IResult<string>> AddAsync(SpeakerRequest request)
        {
            var response = await _httpClient.PostAsJsonAsync(SpeakerEndpoint.Add, request);
            return await response.ToResult<string>();
        }
        public async Task<IResult<string>> EditAsync(SpeakerRequest request)
        {
            var response = await _httpClient.PutAsJsonAsync(SpeakerEndpoint.Edit + "/" + request.Id, request);
            return await response.ToResult<string>();
        }
        public async Task<IResult<string>> DeleteAsync(int Id)
        {
            // A fixed ?force=true query follows the Id, so deleting Id 7 requests the Remove route
            // plus /7?force=true.
            var response = await _httpClient.DeleteAsync(SpeakerEndpoint.Remove + "/" + Id + "?force=true");
            return await response.ToResult<string>();
        }
    }
}

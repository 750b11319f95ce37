/*
 * Gives the client access to the meeting time API. It uses the same pattern of endpoint route, one
 * HttpClient request and conversion into an IResult. The same MeetingTimeRequest type can be
 * posted to two creation routes, a plain add and an automatic add. Edit and delete address an
 * entry by id. Reads return typed data through To<T>, and writes return a string result through
 * ToResult<string>.
 */
using Presentation.Client.Infrastructure.Extensions;
using Presentation.Client.Infrastructure.Routes;
using Shared.Requests.Exhibition.MeetingTime;
using Shared.Responses.Exhibition.MeetingTime;
using Shared.Wrapper;
using System.Net.Http.Json;

namespace Presentation.Client.Infrastructure.Managers.MeetingTime
{
    public class MeetingTimeManager : IMeetingTimeManager
    {
        private readonly HttpClient _httpClient;

        public MeetingTimeManager(HttpClient httpClient)
        {
            _httpClient = httpClient;
        }

        public async Task<IResult<PaginatedList<MeetingTimeResponse>>> GetAllAsync(int page, int size)
        {
            // page and size are forwarded unchanged to MeetingTimeEndpoint.GetAll, which builds
            // the paged route.
            var response = await _httpClient.GetAsync(MeetingTimeEndpoint.GetAll(page, size));
            return await response.To<PaginatedList<MeetingTimeResponse>>();
        }
        public async Task<IResult<MeetingTimeResponse>> GetByIdAsync(int Id)
        {
            var response = await _httpClient.GetAsync(MeetingTimeEndpoint.GetById + "/" + Id);
            return await response.To<MeetingTimeResponse>();
        }

        public async Task<IResult<string>> AddAsync(MeetingTimeRequest request)
        {
            var response = await _httpClient.PostAsJsonAsync(MeetingTimeEndpoint.Add, request);
            return await response.ToResult<string>();
        }
        public async Task<IResult<string>> AutoAddAsync(MeetingTimeRequest request)
        {
            // The client does nothing different from AddAsync apart from the target route; the
            // body is the same request serialized as JSON.
            var response = await _httpClient.PostAsJsonAsync(MeetingTimeEndpoint.AutoAdd, request);
            return await response.ToResult<string>();
        }

        public async Task<IResult<string>> EditAsync(MeetingTimeRequest request)
        {
            // The id in the path is request.Id, so editing an entry requires the request to carry
            // its existing id.
            var response = await _httpClient.PutAsJsonAsync(MeetingTimeEndpoint.Edit + "/" + request.Id, request);
            return await response.ToResult<string>();
        }
        public async Task<IResult<string>> DeleteAsync(int Id)
        {
            var response = await _httpClient.DeleteAsync(MeetingTimeEndpoint.Remove + "/" + Id);
            return await response.ToResult<string>();
        }
    }
}

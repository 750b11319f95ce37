/*
 * Gives the client access to the meeting API. Beyond paged listing and lookup by id, it fetches a
 * second paged list of the user's meetings with its own response type. It joins a meeting by
 * sending a name and code in the query string. One POST serves both creating and editing. Reads
 * return typed data through To<T>, and writes return a string result through ToResult<string>.
 */
using Presentation.Client.Infrastructure.Extensions;
using Presentation.Client.Infrastructure.Routes;
using Shared.Requests.Exhibition.Meeting;
using Shared.Responses.Exhibition.Meeting;
using Shared.Wrapper;
using System.Net.Http.Json;

namespace Presentation.Client.Infrastructure.Managers.Meeting
{

    public class MeetingManager : IMeetingManager
    {
        private readonly HttpClient _httpClient;

        public MeetingManager(HttpClient httpClient)
        {
            _httpClient = httpClient;
        }

        public async Task<IResult<PaginatedList<MeetingResponse>>> GetAllAsync(int page, int size)
        {
            var response = await _httpClient.GetAsync(MeetingEndpoint.GetAll(page, size));
            return await response.To<PaginatedList<MeetingResponse>>();
        }
        public async Task<IResult<PaginatedList<MyMeetingResponse>>> GetAllMyMeetingsAsync(int page, int size)
        {
            // The paging arguments match GetAllAsync; only the route and the element type differ,
            // and no filtering happens on the client.
            var response = await _httpClient.GetAsync(MeetingEndpoint.GetAllMyMeetings(page, size));
            return await response.To<PaginatedList<MyMeetingResponse>>();
        }
        public async Task<IResult<MeetingResponse>> GetByIdAsync(int Id)
        {
            var response = await _httpClient.GetAsync(MeetingEndpoint.GetById + "/" + Id);
            return await response.To<MeetingResponse>();
        }
        /// <summary>
        /// A null Name with Code "XYZ" yields the query ?name=&amp;code=XYZ, so both keys are
        /// always present, possibly empty.
        /// </summary>
        public async Task<IResult<JoinMeetingResponse>> JoinMeetingAsync(JoinMeetingRequest request)
        {
            // Name and code are escaped before being placed in the query string, so characters such as
            // '&', '#' or '=' in either value do not change the query that is sent.
            var response = await _httpClient.GetAsync(MeetingEndpoint.JoinMeeting + $"?name={Uri.EscapeDataString(request.Name ?? string.Empty)}&code={Uri.EscapeDataString(request.Code ?? string.Empty)}");
            return await response.To<JoinMeetingResponse>();
        }
        public async Task<IResult<string>> AddEditAsync(MeetingRequest request)
        {
            // Add and edit share this POST, so unlike the other managers the route never carries
            // an id; only the body differs between the two uses.
            var response = await _httpClient.PostAsJsonAsync(MeetingEndpoint.AddEdit, request);
            return await response.ToResult<string>();
        }
        public async Task<IResult<string>> DeleteAsync(int Id)
        {
            // The id is appended as a path segment; no body is sent with the DELETE.
            var response = await _httpClient.DeleteAsync(MeetingEndpoint.Remove + "/" + Id);
            return await response.ToResult<string>();
        }
    }
}

/*
 * Gives the client access to the meeting hall API, following the same route, request and IResult
 * conversion as the other managers. Paged listing, lookup, add, edit and delete each make exactly
 * one HTTP call. Lookup explicitly asks the server to leave out rooms. Room data per hall is
 * reached through MeetingHallRoomManager, which takes a hallId. The only state is the injected
 * HttpClient.
 */
using Presentation.Client.Infrastructure.Extensions;
using Presentation.Client.Infrastructure.Routes;
using Shared.Requests.Exhibition.MeetingHall;
using Shared.Responses.Exhibition.MeetingHall;
using Shared.Wrapper;
using System.Net.Http.Json;

namespace Presentation.Client.Infrastructure.Managers.MeetingHall
{
    public class MeetingHallManager : IMeetingHallManager
    {
        private readonly HttpClient _httpClient;

        public MeetingHallManager(HttpClient httpClient)
        {
            _httpClient = httpClient;
        }

        public async Task<IResult<PaginatedList<MeetingHallResponse>>> GetAllAsync(int page, int size)
        {
            var response = await _httpClient.GetAsync(MeetingHallEndpoint.GetAll(page, size));
            return await response.To<PaginatedList<MeetingHallResponse>>();
        }
        public async Task<IResult<MeetingHallResponse>> GetByIdAsync(int Id)
        {
            // IncludeRooms=false is fixed in the query, so Id 3 gives GetById followed by
            // "/3?IncludeRooms=false" and this method never requests the hall's rooms.
            var response = await _httpClient.GetAsync(MeetingHallEndpoint.GetById + "/" + Id + "?IncludeRooms=false");
            return await response.To<MeetingHallResponse>();
        }
        public async Task<IResult<string>> AddAsync(MeetingHallRequest request)
        {
            var response = await _httpClient.PostAsJsonAsync(MeetingHallEndpoint.Add, request);
            return await response.ToResult<string>();
        }
        public async Task<IResult<string>> EditAsync(MeetingHallRequest request)
        {
            // The path id comes from request.Id, the same value serialized in the body.
            var response = await _httpClient.PutAsJsonAsync(MeetingHallEndpoint.Edit + "/" + request.Id, request);
            return await response.ToResult<string>();
        }
        public async Task<IResult<string>> DeleteAsync(int Id)
        {
            // The id is appended as a path segment; no body is sent.
            var response = await _httpClient.DeleteAsync(MeetingHallEndpoint.Remove + "/" + Id);
            return await response.ToResult<string>();
        }
    }
}

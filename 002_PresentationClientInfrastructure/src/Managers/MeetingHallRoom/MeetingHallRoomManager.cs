/*
 * Gives the client access to meeting hall rooms, which are tied to a parent hall. The hall id only
 * reaches the routes for listing and adding, through MeetingHallRoomEndpoint methods that take it
 * as an argument. Lookup, edit and delete address a room by its own id alone. Every method sends
 * one request on the injected HttpClient and converts the reply into an IResult.
 */
using Presentation.Client.Infrastructure.Extensions;
using Presentation.Client.Infrastructure.Routes;
using Shared.Requests.Exhibition.MeetingHallRoom;
using Shared.Responses.Exhibition.MeetingHallRoom;
using Shared.Wrapper;
using System.Net.Http.Json;

namespace Presentation.Client.Infrastructure.Managers.MeetingHallRoom
{
    public class MeetingHallRoomManager : IMeetingHallRoomManager
    {
        private readonly HttpClient _httpClient;

        public MeetingHallRoomManager(HttpClient httpClient)
        {
            _httpClient = httpClient;
        }

        public async Task<IResult<PaginatedList<MeetingHallRoomResponse>>> GetAllAsync(int page, int size, int hallId)
        {
            // All three values go to MeetingHallRoomEndpoint.GetAll, so page 1, size 10 and hallId
            // 4 request the first ten rooms of hall 4 through the route built there.
            var response = await _httpClient.GetAsync(MeetingHallRoomEndpoint.GetAll(page, size, hallId));
            return await response.To<PaginatedList<MeetingHallRoomResponse>>();
        }
        public async Task<IResult<MeetingHallRoomResponse>> GetByIdAsync(int Id)
        {
            var response = await _httpClient.GetAsync(MeetingHallRoomEndpoint.GetById + "/" + Id);
            return await response.To<MeetingHallRoomResponse>();
        }
        public async Task<IResult<string>> AddAsync(MeetingHallRoomRequest request, int hallId)
        {
            // The parent hall is chosen by the hallId argument placed in the route by Add(hallId),
            // not by anything in the request body.
            var response = await _httpClient.PostAsJsonAsync(MeetingHallRoomEndpoint.Add(hallId), request);
            return await response.ToResult<string>();
        }
        public async Task<IResult<string>> EditAsync(MeetingHallRoomRequest request)
        {
            // No hallId is needed here; the route uses only request.Id, which is also in the body.
            var response = await _httpClient.PutAsJsonAsync(MeetingHallRoomEndpoint.Edit + "/" + request.Id, request);
            return await response.ToResult<string>();
        }
        public async Task<IResult<string>> DeleteAsync(int Id)
        {
            var response = await _httpClient.DeleteAsync(MeetingHallRoomEndpoint.Remove + "/" + Id);
            return await response.ToResult<string>();
        }
    }
}

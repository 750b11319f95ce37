/*
 * Calls the server's event routes for the client. Each method sends one request through the shared
 * HttpClient to a route built by EventEndpoint, then returns whatever the To or ToResult extension
 * makes of the response. Reads come back as IResult of the response type or of a paginated list.
 * Add, edit and delete come back as IResult of string. The client is the only state, so the calls
 * need no set order.
 */
using System;
using System.Net.Http;
using System.Net.Http.Json;
using System.Threading.Tasks;
using Presentation.Client.Infrastructure.Extensions;
using Presentation.Client.Infrastructure.Routes;
using Shared.Requests.Exhibition.Event;
using Shared.Responses.Exhibition.Event;
using Shared.Wrapper;

namespace Presentation.Client.Infrastructure.Managers.Event
{
    public class EventManager : IEventManager, IManager
    {
        /// <summary>
        /// Assigned once in the constructor and used by every method, so the client's base address
        /// and default headers apply to each event request.
        /// </summary>
        private readonly HttpClient _httpClient;

        public EventManager(HttpClient httpClient)
        {
            _httpClient = httpClient;
        }

        public async Task<IResult<PaginatedList<EventResponse>>> GetAllAsync(int page, int size, string name)
        {
            var response = await _httpClient.GetAsync(EventEndpoint.GetAll(page, size, name));
            var result = await response.To<PaginatedList<EventResponse>>();
            return result;
        }

        public async Task<IResult<EventResponse>> GetByIdAsync(int Id)
        {
            // The id is added as one more path segment: Id 7 requests the GetById route followed
            // by /7.
            var response = await _httpClient.GetAsync(EventEndpoint.GetById + "/" + Id);
            var result = await response.To<EventResponse>();
            return result;
        }

        public async Task<IResult<string>> AddAsync(EventRequest request)
        {
            var response = await _httpClient.PostAsJsonAsync(EventEndpoint.Add, request);
            return await response.ToResult<string>();
        }

        public async Task<IResult<string>> EditAsync(EventRequest request)
        {
            // The route id is read from request.Id and the same object is sent as the JSON body,
            // so both carry the same id.
            var response = await _httpClient.PutAsJsonAsync(EventEndpoint.Edit + "/" + request.Id, request);
            return await response.ToResult<string>();
        }

        public async Task<IResult<string>> DeleteAsync(int Id)
        {
            var response = await _httpClient.DeleteAsync(EventEndpoint.Remove + "/" + Id);
            return await response.ToResult<string>();
        }
    }
}

/*
 * Gives the client access to the location API in the same pattern: a route from LocationEndpoint,
 * one request on the injected HttpClient, and conversion of the reply into an IResult. The listing
 * and lookup methods return typed location data through To<T>. Add, edit and delete return a
 * string result through ToResult<string>. No state beyond the client is kept between calls.
 */
using Presentation.Client.Infrastructure.Extensions;
using Presentation.Client.Infrastructure.Routes;
using Shared.Requests.Exhibition.Location;
using Shared.Responses.Exhibition.Location;
using Shared.Wrapper;
using System.Net.Http.Json;

namespace Presentation.Client.Infrastructure.Managers.Location
{
    public class LocationManager : ILocationManager
    {
        private readonly HttpClient _httpClient;

        public LocationManager(HttpClient httpClient)
        {
            _httpClient = httpClient;
        }

        public async Task<IResult<PaginatedList<LocationResponse>>> GetAllAsync(int page, int size)
        {
            // The paged route is built by LocationEndpoint.GetAll(page, size) rather than by
            // concatenation here, so the query format is defined in the endpoint class.
            var response = await _httpClient.GetAsync(LocationEndpoint.GetAll(page, size));
            return await response.To<PaginatedList<LocationResponse>>();
        }
        public async Task<IResult<LocationResponse>> GetByIdAsync(int Id)
        {
            var response = await _httpClient.GetAsync(LocationEndpoint.GetById + "/" + Id);
            return await response.To<LocationResponse>();
        }

        public async Task<IResult<string>> AddAsync(LocationRequest request)
        {
            var response = await _httpClient.PostAsJsonAsync(LocationEndpoint.Add, request);
            return await response.ToResult<string>();
        }

        public async Task<IResult<string>> EditAsync(LocationRequest request)
        {
            // The path id is read from the same request that forms the body, so both always agree;
            // an Id of 0 still yields a route ending in "/0".
            var response = await _httpClient.PutAsJsonAsync(LocationEndpoint.Edit + "/" + request.Id, request);
            return await response.ToResult<string>();
        }
        public async Task<IResult<string>> DeleteAsync(int Id)
        {
            // DELETE carries no body; the id segment alone identifies the location.
            var response = await _httpClient.DeleteAsync(LocationEndpoint.Remove + "/" + Id);
            return await response.ToResult<string>();
        }
    }
}

/*
 * Works with field records over HTTP. A paged, name-filtered list and single-record reads are
 * turned into IResult of FieldResponse types. Creates, updates and deletes return IResult of
 * string. Every URL comes from FieldEndpoint, and every request goes through the single HttpClient
 * held by the class.
 */
using System;
using System.Net.Http;
using System.Net.Http.Json;
using System.Threading.Tasks;
using Presentation.Client.Infrastructure.Extensions;
using Presentation.Client.Infrastructure.Routes;
using Shared.Requests.Exhibition.Field;
using Shared.Responses.Exhibition.Field;
using Shared.Wrapper;

namespace Presentation.Client.Infrastructure.Managers.Field
{
    public class FieldManager : IFieldManager, IManager
    {
        private readonly HttpClient _httpClient;

        public FieldManager(HttpClient httpClient)
        {
            _httpClient = httpClient;
        }

        public async Task<IResult<PaginatedList<FieldResponse>>> GetAllAsync(int page, int size, string name)
        {
            // The URL comes back complete from FieldEndpoint.GetAll, query values included, and is
            // relative to the client's base address.
            var response = await _httpClient.GetAsync(FieldEndpoint.GetAll(page, size, name));
            var result = await response.To<PaginatedList<FieldResponse>>();
            return result;
        }

        public async Task<IResult<FieldResponse>> GetByIdAsync(int Id)
        {
            // Id 12 gives the GetById route followed by /12; a negative id is sent as written, for
            // example /-1.
            var response = await _httpClient.GetAsync(FieldEndpoint.GetById + "/" + Id);
            var result = await response.To<FieldResponse>();
            return result;
        }

        public async Task<IResult<string>> AddAsync(FieldRequest request)
        {
            // PostAsJsonAsync serializes the request with System.Text.Json web defaults, so
            // property names go out in camelCase.
            var response = await _httpClient.PostAsJsonAsync(FieldEndpoint.Add, request);
            return await response.ToResult<string>();
        }

        public async Task<IResult<string>> EditAsync(FieldRequest request)
        {
            var response = await _httpClient.PutAsJsonAsync(FieldEndpoint.Edit + "/" + request.Id, request);
            return await response.ToResult<string>();
        }

        public async Task<IResult<string>> DeleteAsync(int Id)
        {
            // Only the id travels; a DELETE request carries no body here.
            var response = await _httpClient.DeleteAsync(FieldEndpoint.Remove + "/" + Id);
            return await response.ToResult<string>();
        }
    }
}

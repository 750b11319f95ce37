/*
 * Manages discount codes through the server API. The list read takes name, code, capacity and
 * percent filters and returns GetAllDiscountCodeResponse items. A single read returns the fuller
 * DiscountCodeResponse. Writes return IResult of string. Each method makes one request on the
 * injected HttpClient and hands the response to the To or ToResult extension.
 */
using System.Net.Http;
using System.Net.Http.Json;
using System.Threading.Tasks;
using Presentation.Client.Infrastructure.Extensions;
using Presentation.Client.Infrastructure.Routes;
using Shared.Requests.Exhibition.DiscountCode;
using Shared.Responses.Exhibition.DiscountCode;
using Shared.Wrapper;

namespace Presentation.Client.Infrastructure.Managers.Form
{
    public class DiscountCodeManager : IDiscountCodeManager, IManager
    {
        private readonly HttpClient _httpClient;

        public DiscountCodeManager(HttpClient httpClient)
        {
            _httpClient = httpClient;
        }

        /// <summary>
        /// All six arguments go to DiscountCodeEndpoint.GetAll as given. hasCapacity and percent
        /// are strings here, so any turning of them into query values happens in the route builder.
        /// </summary>
        public async Task<IResult<PaginatedList<GetAllDiscountCodeResponse>>> GetAllAsync(int page, int size, string name, string code, string hasCapacity,string percent)
        {
            var response = await _httpClient.GetAsync(DiscountCodeEndpoint.GetAll(page, size, name, code, hasCapacity, percent));
            var result = await response.To<PaginatedList<GetAllDiscountCodeResponse>>();
            return result;
        }

        public async Task<IResult<DiscountCodeResponse>> GetByIdAsync(int Id)
        {
            var response = await _httpClient.GetAsync(DiscountCodeEndpoint.GetById + "/" + Id);
            // The list and single reads use different response types, so a record from GetAllAsync
            // cannot stand in for one from this call.
            var result = await response.To<DiscountCodeResponse>();
            return result;
        }

        public async Task<IResult<string>> AddAsync(DiscountCodeRequest request)
        {
            var response = await _httpClient.PostAsJsonAsync(DiscountCodeEndpoint.Add, request);
            return await response.ToResult<string>();
        }

        public async Task<IResult<string>> EditAsync(DiscountCodeRequest request)
        {
            // The path id comes from request.Id, and the same object is serialized as the body.
            var response = await _httpClient.PutAsJsonAsync(DiscountCodeEndpoint.Edit + "/" + request.Id, request);
            return await response.ToResult<string>();
        }

        public async Task<IResult<string>> DeleteAsync(int Id)
        {
            var response = await _httpClient.DeleteAsync(DiscountCodeEndpoint.Remove + "/" + Id);
            return await response.ToResult<string>();
        }
    }
}

/*
 * Turns ticket group paging, lookup, add, edit and delete calls, plus paging of one group's
 * prices, into HTTP requests on routes built by TicketGroupEndpoint. The requests go through the
 * injected HttpClient, and each method sends exactly one. Responses that carry data go to the To
 * extension, while add, edit and delete go to ToResult<string>. No state is kept beyond the
 * client.
 */
using Presentation.Client.Infrastructure.Extensions;
using Presentation.Client.Infrastructure.Routes;
using Shared.Requests.Exhibition.TicketGroup;
using Shared.Responses.Exhibition.TicketGroup;
using Shared.Wrapper;
using System.Net.Http.Json;

namespace Presentation.Client.Infrastructure.Managers.Form
{
    public class TicketGroupManager : ITicketGroupManager, IManager
    {
        private readonly HttpClient _httpClient;

        public TicketGroupManager(HttpClient httpClient)
        {
            _httpClient = httpClient;
        }

        public async Task<IResult<PaginatedList<TicketGroupResponse>>> GetAllAsync(int page, int size)
        {
            var response = await _httpClient.GetAsync(TicketGroupEndpoint.GetAll(page, size));
            return await response.To<PaginatedList<TicketGroupResponse>>();
        }
        /// <summary>
        /// Prices are listed per group: groupId is passed with page and size to the route builder,
        /// and the pages hold TicketGroupPriceResponse items rather than groups.
        /// </summary>
        public async Task<IResult<PaginatedList<TicketGroupPriceResponse>>> GetAllPricesAsync(int groupId, int page, int size)
        {
            var response = await _httpClient.GetAsync(TicketGroupEndpoint.GetAllPrices(groupId, page, size));
            return await response.To<PaginatedList<TicketGroupPriceResponse>>();
        }
        public async Task<IResult<TicketGroupResponse>> GetByIdAsync(int Id)
        {
            var response = await _httpClient.GetAsync(TicketGroupEndpoint.GetById + "/" + Id);
            return await response.To<TicketGroupResponse>();
        }
        public async Task<IResult<string>> AddAsync(TicketGroupRequest request)
        {
            var response = await _httpClient.PostAsJsonAsync(TicketGroupEndpoint.Add, request);
            return await response.ToResult<string>();
        }
        public async Task<IResult<string>> EditAsync(TicketGroupRequest request)
        {
            // Edit relies on request.Id being set because it forms the last URL segment, so Id 5
            // targets the Edit route followed by /5.
            var response = await _httpClient.PutAsJsonAsync(TicketGroupEndpoint.Edit + "/" + request.Id, request);
            return await response.ToResult<string>();
        }
        public async Task<IResult<string>> DeleteAsync(int Id)
        {
            var response = await _httpClient.DeleteAsync(TicketGroupEndpoint.Remove + "/" + Id);
            return await response.ToResult<string>();
        }
    }
}

/*
 * Sends ticket requests from the client to server routes through one shared HttpClient and turns
 * each HTTP response into an IResult with the To or ToResult extensions. Assigning and buying put
 * the localized value for the key "Lan" into their endpoint template. That value is read on every
 * call, so the route follows the localizer's current culture. The other calls build routes from
 * TicketEndpoint members or append the ticket id. Read and purchase calls unwrap with To, while
 * add, edit and delete use ToResult.
 */
using Microsoft.Extensions.Localization;
using Presentation.Client.Infrastructure.Extensions;
using Presentation.Client.Infrastructure.Routes;
using Shared.Requests.Exhibition.Ticket;
using Shared.Responses.Exhibition.Payment;
using Shared.Responses.Exhibition.Ticket;
using Shared.Resources;
using Shared.Wrapper;
using System;
using System.Net.Http;
using System.Net.Http.Json;
using System.Threading.Tasks;

namespace Presentation.Client.Infrastructure.Managers.Form
{
    public class TicketManager : ITicketManager
    {
        private readonly HttpClient _httpClient;
        private IStringLocalizer<CMSResource> _localizer;

        public TicketManager(HttpClient httpClient, IStringLocalizer<CMSResource> localizer)
        {
            _httpClient = httpClient;
            _localizer = localizer;
        }
        public async Task<IResult<string>> AssignTicketsToUserAsync(AssignTicketsToUserRequest request)
        {
            // string.Format puts the "Lan" value into the AssignTicketsToUser template, and the
            // request is sent as a JSON body.
            var response = await _httpClient.PostAsJsonAsync(string.Format(TicketEndpoint.AssignTicketsToUser, _localizer["Lan"].Value), request);
            return await response.To<string>();
        }

        public async Task<IResult<InvoiceResponse>> BuyTicketsAsync(BuyTicketsRequest request)
        {
            // Buying returns invoice data as an InvoiceResponse rather than a status string, so
            // callers must handle a different result type than for assignment.
            var response = await _httpClient.PostAsJsonAsync(string.Format(TicketEndpoint.Buy, _localizer["Lan"].Value), request);
            return await response.To<InvoiceResponse>();
        }

        public async Task<IResult<PaginatedList<TicketResponse>>> GetAllAsync(int page, int size)
        {
            // page and size pass straight into TicketEndpoint.GetAll without any range check, so
            // zero or negative values reach the server unchanged.
            var response = await _httpClient.GetAsync(TicketEndpoint.GetAll(page, size));
            return await response.To<PaginatedList<TicketResponse>>();
        }

        public async Task<IResult<PaginatedList<TicketResponse>>> GetAllForUserAsync(int page, int size)
        {
            var response = await _httpClient.GetAsync(TicketEndpoint.GetAllForUser(page,size));
            return await response.To<PaginatedList<TicketResponse>>();
        }

        public async Task<IResult<PaginatedList<TicketResponse>>> GetUserTicketsAsync(int page, int size)
        {
            // This uses the same paging contract as the two list calls above; only the route
            // builder differs.
            var response = await _httpClient.GetAsync(TicketEndpoint.GetUserTickets(page, size));
            return await response.To<PaginatedList<TicketResponse>>();
        }
        public async Task<IResult<TicketResponse>> GetByIdAsync(int Id)
        {
            // The id becomes a trailing path segment, for example Id 7 gives the GetById route
            // followed by "/7".
            var response = await _httpClient.GetAsync(TicketEndpoint.GetById + $"/{Id}");
            return await response.To<TicketResponse>();
        }

        public async Task<IResult<string>> AddAsync(TicketRequest request)
        {
            var response = await _httpClient.PostAsJsonAsync(TicketEndpoint.Add, request);
            return await response.ToResult<string>();
        }

        public async Task<IResult<string>> EditAsync(TicketRequest request)
        {
            // The path takes its id from request.Id, so the request must already carry the id of
            // the ticket being changed.
            var response = await _httpClient.PutAsJsonAsync(TicketEndpoint.Edit + $"/{request.Id}", request);
            return await response.ToResult<string>();
        }
        public async Task<IResult<string>> DeleteAsync(int Id)
        {
            // Deletion sends no body; the id in the path alone selects the ticket.
            var response = await _httpClient.DeleteAsync(TicketEndpoint.Remove + $"/{Id}");
            return await response.ToResult<string>();
        }
    }
}

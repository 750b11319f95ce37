/*
 * Manages the prices under one ticket by calling server routes that TicketPriceEndpoint builds
 * from the parent ticket id. Each HTTP response becomes an IResult. Every method takes ticketId
 * separately from the price id, and the price id is appended as the last path segment for lookup,
 * edit and delete. Reads unwrap with To, while add, edit and delete use ToResult.
 */
using Microsoft.Extensions.Localization;
using Presentation.Client.Infrastructure.Extensions;
using Presentation.Client.Infrastructure.Routes;
using Shared.Requests.Exhibition.TicketPrice;
using Shared.Responses.Exhibition.TicketPrice;
using Shared.Resources;
using Shared.Wrapper;
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Net.Http.Json;
using System.Threading.Tasks;

namespace Presentation.Client.Infrastructure.Managers.Form
{
    public class TicketPriceManager : ITicketPriceManager
    {
        private readonly HttpClient _httpClient;
        private IStringLocalizer<CMSResource> _localizer;

        public TicketPriceManager(HttpClient httpClient, IStringLocalizer<CMSResource> localizer)
        {
            _httpClient = httpClient;
            _localizer = localizer;
        }

        public async Task<IResult<PaginatedList<TicketPriceResponse>>> GetAllAsync(int page, int size, int ticketId)
        {
            // The ticket id limits the page to that ticket's prices, and page and size are passed
            // on without checks.
            var response = await _httpClient.GetAsync(TicketPriceEndpoint.GetAll(page, size, ticketId));
            return await response.To<PaginatedList<TicketPriceResponse>>();
        }

        public async Task<IResult<TicketPriceResponse>> GetByIdAsync(int Id, int ticketId)
        {
            // For example, ticketId 3 and Id 12 give the GetById(3) route followed by "/12".
            var response = await _httpClient.GetAsync(TicketPriceEndpoint.GetById(ticketId) + $"/{Id}");
            return await response.To<TicketPriceResponse>();
        }

        public async Task<IResult<string>> AddAsync(TicketPriceRequest request, int ticketId)
        {
            var response = await _httpClient.PostAsJsonAsync(TicketPriceEndpoint.Add(ticketId), request);
            return await response.ToResult<string>();
        }

        public async Task<IResult<string>> EditAsync(TicketPriceRequest request, int ticketId)
        {
            // The price id comes from request.Id, while the ticket id comes from the separate
            // argument, so the two must belong together.
            var response = await _httpClient.PutAsJsonAsync(TicketPriceEndpoint.Edit(ticketId) + $"/{request.Id}", request);
            return await response.ToResult<string>();
        }
        public async Task<IResult<string>> DeleteAsync(int Id, int ticketId)
        {
            // A mismatched ticketId and Id builds a route that points at a price outside that
            // ticket.
            var response = await _httpClient.DeleteAsync(TicketPriceEndpoint.Remove(ticketId) + $"/{Id}");
            return await response.ToResult<string>();
        }
    }
}

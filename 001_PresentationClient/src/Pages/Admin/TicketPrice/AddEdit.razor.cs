/*
 * Loads an existing ticket price into an editable request when the route has an id, or starts an
 * empty one, then sends it as an edit or an add together with a ticket id. That ticket id comes
 * from the create route's segment or, on the edit route, from the ticketId query value. It is kept
 * in ticketId so the load, the save and the return address all use the same ticket. Success
 * returns to that ticket's price list; failure shows the result title.
 */
using System.Web;
using AutoMapper;
using Microsoft.AspNetCore.Components;
using Microsoft.Extensions.Localization;
using Presentation.Client.Infrastructure.Managers.Form;
using Presentation.Client.Infrastructure.Mappings;
using Shared.Requests.Exhibition.TicketPrice;
using Shared.Resources;
using Shared.Responses.Exhibition.TicketPrice;

namespace Presentation.Client.Pages.Admin.TicketPrice
{
    /// <summary>Creates a price tier of the ticket in the route, or edits the tier the route names (its ticket from ?ticketId=); back to /ticketPrices/{ticketId} on success.</summary>
    [Route("/ticketPrice/create/{TicketId:int}")]
    [Route("/ticketPrice/edit/{Id:int}")]
    public partial class AddEdit
    {
        [Inject] private ITicketPriceManager _ticketPriceManager { get; set; }
        [Inject] private NavigationManager _navigationManager { get; set; }
        [Inject] private IStringLocalizer<DisplayNameResource> NameLoc { get; set; }
        [Inject] private IStringLocalizer<CMSResource> CMSLoc { get; set; }

        [Parameter] public int? Id { get; set; }
        [Parameter] public int? TicketId { get; set; }

        private TicketPriceRequest request = new();
        private string error;
        private string loadedUri;
        /// <summary>
        /// The ticket this price belongs to, worked out once per address and reused by SubmitAsync.
        /// </summary>
        private int ticketId;

        protected override async Task OnParametersSetAsync()
        {
            // Parameters are set again on re-renders; the form is reset only when the address changes.
            if (loadedUri == _navigationManager.Uri)
            {
                return;
            }
            // Set before the await, so a parameter pass during loading returns early instead of
            // loading again.
            loadedUri = _navigationManager.Uri;
            // e.g. /ticketPrice/create/5 takes 5 from the route; /ticketPrice/edit/9?ticketId=3
            // takes 3 from the query; an edit address without a numeric ticketId gives 0.
            ticketId = TicketId ?? (int.TryParse(HttpUtility.ParseQueryString(new Uri(loadedUri).Query)["ticketId"], out var queryTicketId) ? queryTicketId : 0);
            request = new();
            error = null;
            if (Id.HasValue)
            {
                // The price is fetched within its ticket, using the ticket id just worked out.
                var result = await _ticketPriceManager.GetByIdAsync(Id.Value, ticketId);
                if (result.Succeeded)
                {
                    var mapper = new MapperConfiguration(c => c.AddProfile<TicketPriceProfile>()).CreateMapper();
                    // TicketPriceProfile maps the response onto the request the form edits; a
                    // failed fetch leaves request empty and sets error.
                    request = mapper.Map<TicketPriceResponse, TicketPriceRequest>(result.Data);
                }
                else
                {
                    error = result.Title;
                }
            }
        }

        private async Task SubmitAsync()
        {
            if (Id.HasValue)
            {
                // The route id decides which price is saved, whatever the mapped data held.
                request.Id = Id.Value;
            }
            var result = Id.HasValue ? await _ticketPriceManager.EditAsync(request, ticketId) : await _ticketPriceManager.AddAsync(request, ticketId);
            if (result.Succeeded)
            {
                // Returns to the list of the same ticket, e.g. /ticketPrices/3 after saving a
                // price of ticket 3.
                _navigationManager.NavigateTo("/ticketPrices/" + ticketId);
            }
            else
            {
                error = result.Title;
            }
        }
    }
}

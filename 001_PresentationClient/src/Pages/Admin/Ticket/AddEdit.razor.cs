/*
 * Loads an existing ticket into an editable request when the route has an id, or starts an empty
 * one, and sends it through the ticket manager as an edit or an add. OnParametersSetAsync sets
 * request and error for the current address; SubmitAsync reads that same request. A successful
 * save navigates to the ticket list, and a failed one leaves the page showing the result title.
 */
using AutoMapper;
using Microsoft.AspNetCore.Components;
using Microsoft.Extensions.Localization;
using Presentation.Client.Infrastructure.Managers.Form;
using Presentation.Client.Infrastructure.Mappings;
using Shared.Requests.Exhibition.Ticket;
using Shared.Resources;
using Shared.Responses.Exhibition.Ticket;

namespace Presentation.Client.Pages.Admin.Ticket
{
    /// <summary>Creates a ticket, or edits the one the route names; back to /tickets on success.</summary>
    [Route("/ticket/create")]
    [Route("/ticket/edit/{Id:int}")]
    public partial class AddEdit
    {
        [Inject] private ITicketManager _ticketManager { get; set; }
        [Inject] private NavigationManager _navigationManager { get; set; }
        [Inject] private IStringLocalizer<DisplayNameResource> NameLoc { get; set; }
        [Inject] private IStringLocalizer<CMSResource> CMSLoc { get; set; }

        [Parameter] public int? Id { get; set; }

        private TicketRequest request = new();
        private string error;
        private string loadedUri;

        protected override async Task OnParametersSetAsync()
        {
            // Parameters are set again on re-renders; the form is reset only when the address changes.
            if (loadedUri == _navigationManager.Uri)
            {
                return;
            }
            // Set before awaiting the load, so any parameter pass during loading sees the same
            // address and returns at once instead of loading twice.
            loadedUri = _navigationManager.Uri;
            request = new();
            error = null;
            if (Id.HasValue)
            {
                var result = await _ticketManager.GetByIdAsync(Id.Value);
                if (result.Succeeded)
                {
                    // TicketProfile converts the fetched response into the request the form is
                    // bound to; if the fetch fails, request remains empty and error carries the
                    // title.
                    var mapper = new MapperConfiguration(c => c.AddProfile<TicketProfile>()).CreateMapper();
                    request = mapper.Map<TicketResponse, TicketRequest>(result.Data);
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
                // The id from the address wins over any id in the mapped data, e.g.
                // /ticket/edit/12 always saves ticket 12.
                request.Id = Id.Value;
            }
            var result = Id.HasValue ? await _ticketManager.EditAsync(request) : await _ticketManager.AddAsync(request);
            if (result.Succeeded)
            {
                _navigationManager.NavigateTo("/tickets");
            }
            else
            {
                // Nothing is reset on failure, so the form keeps what was entered and can be
                // submitted again.
                error = result.Title;
            }
        }
    }
}

/*
 * Loads the user and a list of tickets when the page opens, lets the admin tick tickets, and posts
 * the ticked ids for that user in one request. Each ticket object carries the Checked flag that
 * its checkbox binds to, so SubmitForm reads the selection straight from tickets. The fields
 * requesting, requestStatus and requestFailedError drive the busy and result display, with status
 * 1 for success and 2 for failure.
 */
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.Extensions.Localization;
using Presentation.Client.Infrastructure.Managers.Form;
using Presentation.Client.Infrastructure.Managers.Identity.Users;
using Shared.Requests.Exhibition.Ticket;
using Shared.Resources;
using Shared.Responses.Exhibition.Ticket;
using Shared.Responses.Identity;

namespace Presentation.Client.Pages.Admin.Users
{
    /// <summary>Gives user {Id} the tickets ticked from the list of all tickets, free of charge.</summary>
    [Authorize]
    [Route("/user/addtickets/{Id:int}")]
    public partial class AddTickets
    {
        [Inject] private ITicketManager _ticketManager { get; set; }
        [Inject] private IUserManager _userManager { get; set; }
        [Inject] private NavigationManager _navigationManager { get; set; }
        [Inject] private IStringLocalizer<DisplayNameResource> NameLoc { get; set; }
        [Inject] private IStringLocalizer<CMSResource> CMSLoc { get; set; }

        [Parameter] public int Id { get; set; }

        private UserResponse user;
        private List<TicketResponse> tickets = new();
        private bool requesting;
        private int requestStatus;
        private string requestFailedError;

        protected override async Task OnInitializedAsync()
        {
            // A failed user lookup leaves user null; the ticket list is still loaded.
            var userResult = await _userManager.GetUserByIdAsync(Id);
            if (userResult.Succeeded)
            {
                user = userResult.Data;
            }
            // Asks for page 1 with 100 items per page; only the tickets on that page can be
            // picked.
            var ticketsResult = await _ticketManager.GetAllAsync(1, 100);
            if (ticketsResult.Succeeded)
            {
                tickets = ticketsResult.Data.Items;
                // Every Checked flag is cleared so the page starts with nothing selected, whatever
                // the response carried.
                foreach (var ticket in tickets)
                {
                    ticket.Checked = false;
                }
            }
        }

        private async Task SubmitForm()
        {
            requesting = true;
            // Only ticked tickets' ids are sent; e.g. tickets 3, 5 and 8 with 5 and 8 ticked send
            // [5, 8]. With none ticked an empty list is still sent.
            var request = new AssignTicketsToUserRequest { UserId = Id, TicketIds = tickets.Where(t => t.Checked).Select(t => t.Id).ToList() };
            var result = await _ticketManager.AssignTicketsToUserAsync(request);
            // Cleared before the result is checked so the busy state ends on both success and
            // failure.
            requesting = false;
            if (result.Succeeded)
            {
                requestStatus = 1;
                _navigationManager.NavigateTo("/users");
            }
            else
            {
                requestStatus = 2;
                requestFailedError = result.Title;
            }
        }
    }
}

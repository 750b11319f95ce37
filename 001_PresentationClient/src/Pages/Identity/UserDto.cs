using Shared.Responses.Exhibition.Ticket;

namespace Presentation.Client.Pages.Identity
{
    /// <summary>The signed-in user as kept in local storage under "user".</summary>
    public class UserDto
    {
        public List<TicketResponse> Ticket { get; set; }
    }
}

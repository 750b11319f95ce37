/*
 * Pairs one UserId with a list of ticket ids, which is null until set.
 */
namespace Shared.Requests.Exhibition.Ticket
{
    public class AssignTicketsToUserRequest
    {
        public int UserId { get; set; }
        public List<int> TicketIds { get; set; }
    }
}

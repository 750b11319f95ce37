/*
 * A plain user data object: Id, two full-name forms, UserName, FirstName, LastName, Email, its
 * Roles and a list of TicketResponse entries under Ticket.
 */
using Shared.Responses.Exhibition.Ticket;

namespace Shared.Responses.Identity
{
    public class UserResponse
    {
        public List<RoleResponse> Roles { get; set; }
        public int Id { get; set; }
        public string FullName_Fa { get; set; }
        public string FullName_En { get; set; }
        public string UserName { get; set; }
        public List<TicketResponse> Ticket { get; set; }
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public string Email { get; set; }
    }
}

namespace Shared.Requests.Exhibition.Ticket
{
    public class AssignTicketsToUserRequest
    {
    }
}

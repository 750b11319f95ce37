/*
 * Empty request type; an instance carries no data.
 */
namespace Shared.Requests.Exhibition.UserAgenda
{
    public class UserAgendaRequest
    {
    }
}

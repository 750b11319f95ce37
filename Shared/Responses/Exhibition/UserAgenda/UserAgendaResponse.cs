/*
 * Declares UserAgendaResponse with no members, so instances carry no data.
 */
namespace Shared.Responses.Exhibition.UserAgenda
{
    public class UserAgendaResponse
    {
    }
}

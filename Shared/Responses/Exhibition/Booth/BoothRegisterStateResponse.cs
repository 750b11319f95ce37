/*
 * Declares BoothRegisterStateResponse with no members, so it carries no data itself.
 */
namespace Shared.Responses.Exhibition.Booth
{
    public class BoothRegisterStateResponse
    {
    }
}

/*
 * Declares ResendResponse with an empty body, so it carries no state.
 */
namespace Shared.Responses.Identity
{
    public class ResendResponse
    {
    }
}

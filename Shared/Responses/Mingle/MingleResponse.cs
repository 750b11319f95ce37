/*
 * A response type that carries no data and declares no members.
 */
namespace Shared.Responses.Mingle
{
    public class MingleResponse
    {
    }
}

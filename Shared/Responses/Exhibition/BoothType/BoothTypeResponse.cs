/*
 * Declares a BoothTypeResponse with no members, separate from the Booth namespace type of the same
 * name.
 */
namespace Shared.Responses.Exhibition.BoothType
{
    public class BoothTypeResponse
    {
    }
}

/*
 * Declares ErrorMessageResource as a class without members, so it stores no data.
 */
namespace Shared.Resources
{
    public class ErrorMessageResource
    {
    }
}

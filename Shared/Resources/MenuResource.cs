/*
 * Declares MenuResource with an empty body: no fields, properties or methods.
 */
namespace Shared.Resources
{
    public class MenuResource
    {
    }
}

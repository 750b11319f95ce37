/*
 * Declares an empty DisplayNameResource class that defines no properties or methods.
 */
namespace Shared.Resources
{
    public class DisplayNameResource
    {
    }
}

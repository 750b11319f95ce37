/*
 * Declares CMSResource with no members, so it holds no strings or state.
 */
namespace Shared.Resources
{
    public class CMSResource
    {
    }
}

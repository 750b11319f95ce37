/*
 * Declares RolesResource as a class without members that carries no state.
 */
namespace Shared.Resources
{
    public class RolesResource
    {
    }
}

/*
 * Carries a list of UserRoleModel entries that starts as an empty list rather than null.
 */
using Shared.Constants.Role;

namespace Shared.Requests.Identity
{
    public class UpdateUserRolesRequest
    {
        public List<UserRoleModel> UserRoles { get; set; } = new();
    }
}

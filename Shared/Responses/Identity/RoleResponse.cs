/*
 * Returns a role's Id, Name and permission strings, matching the properties of RoleRequest.
 */
namespace Shared.Responses.Identity
{
    public class RoleResponse
    {
        public int Id { get; set; }
        public string Name { get; set; }
        public List<string> Permissions { get; set; }
    }
}

/*
 * Carries a role's Id, a required Name, and a list of permission strings.
 */
using System.ComponentModel.DataAnnotations;

namespace Shared.Requests.Identity
{
    public class RoleRequest
    {
        public int Id { get; set; }
        [Required]
        public string Name { get; set; }
        public List<string> Permissions { get; set; }
    }
}

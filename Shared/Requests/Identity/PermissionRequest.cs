/*
 * A permission as an int Id and a Name.
 */
namespace Shared.Requests.Identity
{
    public class PermissionRequest
    {
        public int Id { get; set; }
        public string Name { get; set; }
    }
}

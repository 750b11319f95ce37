/*
 * Holds a permission's integer Id and its Name string.
 */
namespace Shared.Responses.Identity
{
    public class PermissionResponse
    {
        public int Id { get; set; }
        public string Name { get; set; }
    }
}

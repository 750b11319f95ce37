namespace Shared.Requests.Identity
{
    public class RoleRequest
    {
        public string Id { get; set; }
    }
}

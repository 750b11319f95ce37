namespace Shared.Requests.Identity
{
    public class PermissionRequest
    {
    }
}

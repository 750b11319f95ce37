namespace Shared.Responses.Identity
{
    public class PermissionResponse
    {
    }
}

namespace Shared.Requests.Identity
{
    public class AddEditUserRequest
    {
    }
}

/*
 * Declares a request type without members; an instance holds no fields or state.
 */
namespace Shared.Requests.Identity
{
    public class UpdateProfileRequest
    {
    }
}

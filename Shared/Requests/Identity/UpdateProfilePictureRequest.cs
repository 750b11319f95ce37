/*
 * Declares the request class with no members, so instances carry no data.
 */
namespace Shared.Requests.Identity
{
    public class UpdateProfilePictureRequest
    {
    }
}

/*
 * Empty request type with no properties.
 */
namespace Shared.Requests.Identity
{
    public class ConfirmPhoneNumberRequest
    {
    }
}

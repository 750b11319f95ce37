/*
 * Returns a Session string on its own as the result content.
 */
namespace Shared.Responses.Identity.Register
{
    public class RegisterResponse
    {
        public string Session { get; set; }
    }
}

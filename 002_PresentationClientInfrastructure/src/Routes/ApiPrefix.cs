/*
 * Version path segment, placed after the backend address in InotexEndpoint.
 */
namespace Presentation.Client.Infrastructure.Routes
{
    public class ApiPrefix
    {
        public const string v1 = "/v1";
    }
}

/*
 * Holds one absolute status URL that does not use Url.CoreApi.
 */
namespace Presentation.Client.Infrastructure.Routes
{
    public class MingleEndpoint
    {
        public static string GetStatus = $"https://mingle.expo-portal.example/status";
    }
}

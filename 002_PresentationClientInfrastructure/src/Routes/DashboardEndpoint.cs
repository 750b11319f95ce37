/*
 * Holds one relative dashboard path that, unlike the other routes, has no Url.CoreApi base.
 */
namespace Presentation.Client.Infrastructure.Routes
{
    public class DashboardEndpoint
    {
        public static string GetData = "api/v1/dashboard";
    }
}

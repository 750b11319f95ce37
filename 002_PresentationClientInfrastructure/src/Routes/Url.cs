namespace Presentation.Client.Infrastructure.Routes
{
    /// <summary>
    /// The backend address, set at start from the "Url:CoreApi" setting before any route is read.
    /// </summary>
    public class Url
    {
        public static string CoreApi { get; set; } = "http://localhost:5080";
    }
}

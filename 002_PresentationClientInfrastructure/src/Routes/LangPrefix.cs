/*
 * Language path segments; InotexEndpoint inserts fa after the version.
 */
namespace Presentation.Client.Infrastructure.Routes
{
    public class LangPrefix
    {
        public const string fa = "/fa";
        public const string en = "/en";
    }
}

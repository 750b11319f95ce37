/*
 * Holds token URLs: Get leaves a {0} slot for string.Format, while Refresh is fixed to
 * LangPrefix.en.
 */
namespace Presentation.Client.Infrastructure.Routes;

public static class TokenEndpoint
{
    public static string Get = $"{Url.CoreApi}{ApiPrefix.v1}/{{0}}{Apis.Auth}{Apis.GetToken}";
    public static string Refresh = $"{Url.CoreApi}{ApiPrefix.v1}{LangPrefix.en}{Apis.Auth}{Apis.RefreshToken}";
}

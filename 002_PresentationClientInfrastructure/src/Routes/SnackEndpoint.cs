/*
 * Builds snack admin URLs; the list URL is made per call, while the four fixed fields hold one
 * identical string.
 */
namespace Presentation.Client.Infrastructure.Routes;

public class SnackEndpoint
{
    /// <summary>
    /// Search is URL-escaped and null becomes empty, so "tea &amp; cake" is sent as
    /// Name=tea%20%26%20cake.
    /// </summary>
    public static string GetAll(int? page, int? size, string search)
    {
        return $"{Url.CoreApi}{ApiPrefix.v1}{LangPrefix.fa}{Apis.Admin}{Apis.Snack}/List?page={page}&size={size}&Name={Uri.EscapeDataString(search ?? string.Empty)}";
    }

    public static string Add = $"{Url.CoreApi}{ApiPrefix.v1}{LangPrefix.fa}{Apis.Admin}{Apis.Snack}";
    public static string Edit = $"{Url.CoreApi}{ApiPrefix.v1}{LangPrefix.fa}{Apis.Admin}{Apis.Snack}";
    public static string GetById = $"{Url.CoreApi}{ApiPrefix.v1}{LangPrefix.fa}{Apis.Admin}{Apis.Snack}";
    public static string Remove = $"{Url.CoreApi}{ApiPrefix.v1}{LangPrefix.fa}{Apis.Admin}{Apis.Snack}";
}

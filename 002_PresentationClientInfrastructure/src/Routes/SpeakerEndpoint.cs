/*
 * Builds speaker URLs under a literal "/Users" segment instead of the admin segment; the four
 * fixed fields hold one identical string.
 */
namespace Presentation.Client.Infrastructure.Routes;

public class SpeakerEndpoint
{
    /// <summary>
    /// The search is escaped and null becomes empty; a null page or size leaves "page=" or "size="
    /// blank.
    /// </summary>
    public static string GetAll(int? page, int? size, string search)
    {
        return $"{Url.CoreApi}{ApiPrefix.v1}{LangPrefix.fa}/Users{Apis.Speaker}/List?page={page}&size={size}&Name={Uri.EscapeDataString(search ?? string.Empty)}";
    }

    public static string Add = $"{Url.CoreApi}{ApiPrefix.v1}{LangPrefix.fa}/Users{Apis.Speaker}";
    public static string Edit = $"{Url.CoreApi}{ApiPrefix.v1}{LangPrefix.fa}/Users{Apis.Speaker}";
    public static string GetById = $"{Url.CoreApi}{ApiPrefix.v1}{LangPrefix.fa}/Users{Apis.Speaker}";
    public static string Remove = $"{Url.CoreApi}{ApiPrefix.v1}{LangPrefix.fa}/Users{Apis.Speaker}";
}

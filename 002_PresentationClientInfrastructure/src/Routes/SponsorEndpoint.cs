/*
 * Builds sponsor URLs: listing and GetById skip the admin segment, while Add, Edit and Remove use
 * it.
 */
namespace Presentation.Client.Infrastructure.Routes;

public class SponsorEndpoint
{
    /// <summary>
    /// Null page or size interpolate as empty text, giving page=&amp;size= rather than a number.
    /// </summary>
    public static string GetAll(int? page, int? size)
    {
        return $"{Url.CoreApi}{ApiPrefix.v1}{LangPrefix.fa}{Apis.Sponsor}/List?page={page}&size={size}";
    }

    public static string Add = $"{Url.CoreApi}{ApiPrefix.v1}{LangPrefix.fa}{Apis.Admin}{Apis.Sponsor}";
    public static string Edit = $"{Url.CoreApi}{ApiPrefix.v1}{LangPrefix.fa}{Apis.Admin}{Apis.Sponsor}";
    public static string GetById = $"{Url.CoreApi}{ApiPrefix.v1}{LangPrefix.fa}{Apis.Sponsor}";
    public static string Remove = $"{Url.CoreApi}{ApiPrefix.v1}{LangPrefix.fa}{Apis.Admin}{Apis.Sponsor}";
}

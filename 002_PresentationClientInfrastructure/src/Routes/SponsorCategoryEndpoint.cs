/*
 * Builds sponsor category URLs: listing and GetById have no admin segment, while Add, Edit and
 * Remove carry it.
 */
namespace Presentation.Client.Infrastructure.Routes;

public class SponsorCategoryEndpoint
{
    /// <summary>
    /// Takes no filter; page 1 and size 20 give /List?page=1&amp;size=20, and nulls leave the
    /// values blank.
    /// </summary>
    public static string GetAll(int? page, int? size)
    {
        return $"{Url.CoreApi}{ApiPrefix.v1}{LangPrefix.fa}{Apis.SponsorCategory}/List?page={page}&size={size}";
    }

    public static string Add = $"{Url.CoreApi}{ApiPrefix.v1}{LangPrefix.fa}{Apis.Admin}{Apis.SponsorCategory}";
    public static string Edit = $"{Url.CoreApi}{ApiPrefix.v1}{LangPrefix.fa}{Apis.Admin}{Apis.SponsorCategory}";
    public static string GetById = $"{Url.CoreApi}{ApiPrefix.v1}{LangPrefix.fa}{Apis.SponsorCategory}";
    public static string Remove = $"{Url.CoreApi}{ApiPrefix.v1}{LangPrefix.fa}{Apis.Admin}{Apis.SponsorCategory}";
}

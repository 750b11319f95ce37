/*
 * Builds booth favorite URLs for the current user segment; the booth id goes into the path for
 * adding and removing.
 */
namespace Presentation.Client.Infrastructure.Routes;

public class UserBoothFavoriteEndpoint
{
    /// <summary>
    /// Add and Remove return the same URL, e.g. id 4 gives .../4{Favorite}; a null id leaves an
    /// empty segment.
    /// </summary>
    public static string Add(int? id)
    {
        return $"{Url.CoreApi}{ApiPrefix.v1}{LangPrefix.fa}{Apis.User}{Apis.Booth}/{id}{Apis.Favorite}";
    }
    public static string Remove(int? id)
    {
        return $"{Url.CoreApi}{ApiPrefix.v1}{LangPrefix.fa}{Apis.User}{Apis.Booth}/{id}{Apis.Favorite}";
    }
    public static string GetAll(int? page, int? size)
    {
        return $"{Url.CoreApi}{ApiPrefix.v1}{LangPrefix.fa}{Apis.User}{Apis.Booth}{Apis.Favorite}/List?page={page}&size={size}";
    }

}

/*
 * Builds the user's agenda URLs under the user segment; Add and Remove hold the same string.
 */
namespace Presentation.Client.Infrastructure.Routes;

public class UserAgendaEndpoint
{
    /// <summary>
    /// Paging only; null page or size leave their values blank in the query.
    /// </summary>
    public static string GetAll(int? page, int? size)
    {
        return $"{Url.CoreApi}{ApiPrefix.v1}{LangPrefix.fa}{Apis.User}{Apis.Agenda}/List?page={page}&size={size}";
    }
    public static string Add = $"{Url.CoreApi}{ApiPrefix.v1}{LangPrefix.fa}{Apis.User}{Apis.Agenda}";

    public static string Remove = $"{Url.CoreApi}{ApiPrefix.v1}{LangPrefix.fa}{Apis.User}{Apis.Agenda}";
}

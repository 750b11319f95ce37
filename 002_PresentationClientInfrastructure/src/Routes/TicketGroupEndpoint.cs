/*
 * Builds ticket group URLs; all four fixed fields share one admin URL, and the two lists are made
 * per call.
 */
namespace Presentation.Client.Infrastructure.Routes;

public class TicketGroupEndpoint
{
    public static string GetAll(int? page, int? size)
    {
        return $"{Url.CoreApi}{ApiPrefix.v1}{LangPrefix.fa}{Apis.Admin}{Apis.Ticket}{Apis.Group}/List?page={page}&size={size}";
    }
    /// <summary>
    /// Not under the admin segment; groupId 5 gives .../5/Price/List?page=1&amp;size=20, while a
    /// null groupId leaves an empty "//" segment.
    /// </summary>
    public static string GetAllPrices(int? groupId, int? page, int? size)
    {
        return $"{Url.CoreApi}{ApiPrefix.v1}{LangPrefix.fa}{Apis.Ticket}{Apis.Group}/{groupId}/Price/List?page={page}&size={size}";
    }
    
    public static string Add = $"{Url.CoreApi}{ApiPrefix.v1}{LangPrefix.fa}{Apis.Admin}{Apis.Ticket}{Apis.Group}";
    public static string Edit = $"{Url.CoreApi}{ApiPrefix.v1}{LangPrefix.fa}{Apis.Admin}{Apis.Ticket}{Apis.Group}";
    public static string GetById = $"{Url.CoreApi}{ApiPrefix.v1}{LangPrefix.fa}{Apis.Admin}{Apis.Ticket}{Apis.Group}";
    public static string Remove = $"{Url.CoreApi}{ApiPrefix.v1}{LangPrefix.fa}{Apis.Admin}{Apis.Ticket}{Apis.Group}";
}

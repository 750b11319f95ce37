/*
 * Builds ticket URLs: three list variants made per call, admin write and lookup URLs, and two
 * templates for string.Format.
 */
namespace Presentation.Client.Infrastructure.Routes;

public class TicketEndpoint
{
    /// <summary>
    /// The non-admin list under /List, whereas GetAllForUser uses /ListAll and GetAll adds the
    /// admin segment.
    /// </summary>
    public static string GetUserTickets(int? page, int? size)
    {
        return $"{Url.CoreApi}{ApiPrefix.v1}{LangPrefix.fa}{Apis.Ticket}/List?page={page}&size={size}";
    }
    public static string GetAll(int? page, int? size)
    {
        return $"{Url.CoreApi}{ApiPrefix.v1}{LangPrefix.fa}{Apis.Admin}{Apis.Ticket}/List?page={page}&size={size}";
    }
    public static string GetAllForUser(int? page, int? size)
    {
        return $"{Url.CoreApi}{ApiPrefix.v1}{LangPrefix.fa}{Apis.Ticket}/ListAll?page={page}&size={size}";
    }

    public static string Add = $"{Url.CoreApi}{ApiPrefix.v1}{LangPrefix.fa}{Apis.Admin}{Apis.Ticket}";
    public static string Edit = $"{Url.CoreApi}{ApiPrefix.v1}{LangPrefix.fa}{Apis.Admin}{Apis.Ticket}";
    public static string GetById = $"{Url.CoreApi}{ApiPrefix.v1}{LangPrefix.fa}{Apis.Admin}{Apis.Ticket}";
    public static string Remove = $"{Url.CoreApi}{ApiPrefix.v1}{LangPrefix.fa}{Apis.Admin}{Apis.Ticket}";
    /// <summary>
    /// The doubled braces leave a literal {0} where the other URLs carry the language prefix, so
    /// callers must fill it with string.Format first.
    /// </summary>
    public static string Buy = $"{Url.CoreApi}{ApiPrefix.v1}/{{0}}{Apis.Ticket}/Buy";
    public static string AssignTicketsToUser = $"{Url.CoreApi}{ApiPrefix.v1}/{{0}}{Apis.Admin}{Apis.Ticket}/AssignToUser";
}

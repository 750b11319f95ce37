/*
 * Builds ticket price URLs, each per call with the ticket id inside the path; GetById, Add, Edit
 * and Remove return identical strings.
 */
namespace Presentation.Client.Infrastructure.Routes;

public class TicketPriceEndpoint
{
    /// <summary>
    /// The ticketId sits before the price segment, so (1, 10, 7) gives
    /// .../7{Price}/List?page=1&amp;size=10; a null id leaves the segment empty.
    /// </summary>
    public static string GetAll(int? page, int? size, int? ticketId)
    {
        return $"{Url.CoreApi}{ApiPrefix.v1}{LangPrefix.fa}{Apis.Admin}{Apis.Ticket}/{ticketId}{Apis.Price}/List?page={page}&size={size}";
    }

    public static string GetById(int? ticketId)
    {
        return $"{Url.CoreApi}{ApiPrefix.v1}{LangPrefix.fa}{Apis.Admin}{Apis.Ticket}/{ticketId}{Apis.Price}";
    }

    public static string Add(int? ticketId)
    {
        return $"{Url.CoreApi}{ApiPrefix.v1}{LangPrefix.fa}{Apis.Admin}{Apis.Ticket}/{ticketId}{Apis.Price}";
    }
    public static string Edit(int? ticketId)
    {
        return $"{Url.CoreApi}{ApiPrefix.v1}{LangPrefix.fa}{Apis.Admin}{Apis.Ticket}/{ticketId}{Apis.Price}";
    }
    public static string Remove(int? ticketId)
    {
        return $"{Url.CoreApi}{ApiPrefix.v1}{LangPrefix.fa}{Apis.Admin}{Apis.Ticket}/{ticketId}{Apis.Price}";
    }

}

/*
 * Builds interview time slot URLs for the admin API, plus one register-side URL for the user's own
 * slot.
 */
namespace Presentation.Client.Infrastructure.Routes;

public class TimeEndpoint
{
    /// <summary>
    /// The id goes in the path before /Cancel; a null id leaves an empty segment.
    /// </summary>
    public static string Cancel(int? id)
    {
        return $"{Url.CoreApi}{ApiPrefix.v1}{LangPrefix.fa}{Apis.Admin}{Apis.Interview}{Apis.Time}/{id}/Cancel";
    }

    /// <summary>
    /// Booleans interpolate as "True" or "False" and null as empty, so onlyReserved true and
    /// onlyFree null give onlyReserved=True&amp;onlyFree=.
    /// </summary>
    public static string GetAll(int? page, int? size, bool? onlyReserved, bool? onlyFree)
    {
        return $"{Url.CoreApi}{ApiPrefix.v1}{LangPrefix.fa}{Apis.Admin}{Apis.Interview}{Apis.Time}/List?page={page}&size={size}&onlyReserved={onlyReserved}&onlyFree={onlyFree}";
    }

    public static string Add = $"{Url.CoreApi}{ApiPrefix.v1}{LangPrefix.fa}{Apis.Admin}{Apis.Interview}{Apis.Time}";
    public static string Edit = $"{Url.CoreApi}{ApiPrefix.v1}{LangPrefix.fa}{Apis.Admin}{Apis.Interview}{Apis.Time}";
    public static string GetById = $"{Url.CoreApi}{ApiPrefix.v1}{LangPrefix.fa}{Apis.Admin}{Apis.Interview}{Apis.Time}";
    public static string Remove = $"{Url.CoreApi}{ApiPrefix.v1}{LangPrefix.fa}{Apis.Admin}{Apis.Interview}{Apis.Time}";

    /// <summary>
    /// Uses the register path with no admin segment, unlike the slot management fields.
    /// </summary>
    public static string GetUserTime = $"{Url.CoreApi}{ApiPrefix.v1}{LangPrefix.fa}{Apis.Register}{Apis.InterviewTime}";
}

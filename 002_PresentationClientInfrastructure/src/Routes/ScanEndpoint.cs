namespace Presentation.Client.Infrastructure.Routes;

public static class ScanEndpoint
{
    /// <summary>
    /// The query value is URL-escaped, so characters such as '&amp;' or '#' in it do not change the
    /// query string.
    /// </summary>
    public static string GetUsers(int? page, int? size, string query)
    {
        return $"{Url.CoreApi}{ApiPrefix.v1}{LangPrefix.fa}{Apis.Admin}{Apis.Scan}{Apis.User}/Filter?page={page}&size={size}&query={Uri.EscapeDataString(query ?? string.Empty)}";
    }

    /// <summary>
    /// Shares the base of GetUsers without the "/Filter" suffix; callers append or send the user to
    /// scan.
    /// </summary>
    public static string ScanUser = $"{Url.CoreApi}{ApiPrefix.v1}{LangPrefix.fa}{Apis.Admin}{Apis.Scan}{Apis.User}";
   }

/*
 * Builds role admin URLs from shared prefix parts; the list URL is built per call, the other
 * fields once when the class is first used.
 */
namespace Presentation.Client.Infrastructure.Routes;

public static class RolesEndpoint
{
    /// <summary>
    /// A null search becomes an empty Name, and a null page or pageSize leaves its value blank, so
    /// (null, null, 10) ends in Name=&amp;page=&amp;size=10.
    /// </summary>
    public static string GetAll(string search, int? page, int? pageSize, string sortDir, string sortColumnName)
    {
        return $"{Url.CoreApi}{ApiPrefix.v1}{LangPrefix.fa}{Apis.Admin}{Apis.Role}/List?Name={Uri.EscapeDataString(search ?? string.Empty)}&page={page}&size={pageSize}";
    }
    public static string Get = $"{Url.CoreApi}{ApiPrefix.v1}{LangPrefix.fa}{Apis.Admin}{Apis.Role}";
    public static string Delete = $"{Url.CoreApi}{ApiPrefix.v1}{LangPrefix.fa}{Apis.Admin}{Apis.Role}";
    public static string Add = $"{Url.CoreApi}{ApiPrefix.v1}{LangPrefix.fa}{Apis.Admin}{Apis.Role}";
    public static string Edit = $"{Url.CoreApi}{ApiPrefix.v1}{LangPrefix.fa}{Apis.Admin}{Apis.Role}";
    public static string GetPermissions = $"{Url.CoreApi}{ApiPrefix.v1}{LangPrefix.fa}{Apis.Admin}{Apis.Role}/Permissions/List";
    /// <summary>
    /// Unlike the other fields, this is a fixed identity path with no version or language prefix.
    /// </summary>
    public static string UpdatePermissions = $"{Url.CoreApi}/api/identity/role/permissions/update";
}

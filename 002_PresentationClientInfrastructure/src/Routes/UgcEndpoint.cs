namespace Presentation.Client.Infrastructure.Routes;

public class UgcEndpoint
{
    /// <summary>
    /// Listing and GetById use the "/public" base; writes use the admin base. The name is sent
    /// URL-escaped.
    /// </summary>
    public static string GetAll(int? page, int? size, string name)
    {
        return $"{Url.CoreApi}{ApiPrefix.v1}{LangPrefix.fa}/public{Apis.Ugc}/List?page={page}&size={size}&name={Uri.EscapeDataString(name ?? string.Empty)}";
    }

    public static string Add = $"{Url.CoreApi}{ApiPrefix.v1}{LangPrefix.fa}{Apis.Admin}{Apis.Ugc}";
    public static string Edit = $"{Url.CoreApi}{ApiPrefix.v1}{LangPrefix.fa}{Apis.Admin}{Apis.Ugc}";
    public static string GetById = $"{Url.CoreApi}{ApiPrefix.v1}{LangPrefix.fa}/public{Apis.Ugc}";
    public static string Remove = $"{Url.CoreApi}{ApiPrefix.v1}{LangPrefix.fa}{Apis.Admin}{Apis.Ugc}";
}

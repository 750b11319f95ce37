/*
 * Builds Inotex endpoint URLs from Url.CoreApi, the v1 prefix and the fa segment.
 */
namespace Presentation.Client.Infrastructure.Routes
{
    public class InotexEndpoint
    {
        /// <summary>
        /// Static field initializers run once, before any of these fields is first read.
        /// Url.CoreApi must already hold its final value by then, because later changes don't reach
        /// these strings.
        /// </summary>
        public static string Add = $"{Url.CoreApi}{ApiPrefix.v1}{LangPrefix.fa}/Admin/Inotex";
        public static string Edit = $"{Url.CoreApi}{ApiPrefix.v1}{LangPrefix.fa}/Admin/Inotex";
        public static string GetById = $"{Url.CoreApi}{ApiPrefix.v1}{LangPrefix.fa}/public/Inotex";
        public static string Remove = $"{Url.CoreApi}{ApiPrefix.v1}{LangPrefix.fa}/Admin/Inotex";
        /// <summary>
        /// Built on every call, so it follows the current CoreApi. GetAll(2, null, "a b") ends in
        /// "/v1/fa/public/Inotex/List?page=2&amp;size=&amp;name=a%20b", and a null name becomes
        /// empty.
        /// </summary>
        public static string GetAll(int? page, int? size, string name) => $"{Url.CoreApi}{ApiPrefix.v1}{LangPrefix.fa}/public/Inotex/List?page={page}&size={size}&name={Uri.EscapeDataString(name ?? string.Empty)}";
    }
}

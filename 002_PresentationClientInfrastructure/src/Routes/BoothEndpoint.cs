/*
 * Builds booth, booth-type, exhibitor, interview and lookup URLs on Url.CoreApi. Fields are
 * computed once when the class is first initialized, while each method rebuilds its string from
 * its arguments on every call. Some fields hold a literal {0} where other routes have a language
 * segment, and some end in a slash, so callers complete them before sending. Null int? arguments
 * render as empty query values; for example, a null page gives page=&size=.
 */
using Shared.Requests.Exhibition.Booth;

namespace Presentation.Client.Infrastructure.Routes
{
    public static class BoothEndpoint
    {
        /// <summary>
        /// The lan argument goes into the path where other routes have the fixed fa segment, and a
        /// null boothId leaves an empty path segment.
        /// </summary>
        public static string EditVirtualBooth(string lan, int? boothId) =>  $"{Url.CoreApi}/v1/{lan}/Booth/{boothId}/Virtual";
        public static string GetBoothTypes(int? page, int? size) => $"{Url.CoreApi}/v1/fa/BoothType/List?page={page}&size={size}";
        public static string SuggestSecondInvoice(int? meter ,int? userId) => $"{Url.CoreApi}/v1/fa/Booth/SuggestSecondInvoice?meter={meter}&userId={userId}";
        public static string GetAllBooth(int? page, int? size, string search) => $"{Url.CoreApi}/v1/fa/Booth/Search?page={page}&size={size}&Name={Uri.EscapeDataString(search ?? string.Empty)}";
        public static string GetAllSimilarBooths(int? page, int? size) => $"{Url.CoreApi}/v1/fa/Booth/Similar?page={page}&size={size}";
        /// <summary>
        /// Produces the same Similar URL as GetAllSimilarBooths.
        /// </summary>
        public static string GetAllSimilarExhibitors(int? page, int? size) => $"{Url.CoreApi}/v1/fa/Booth/Similar?page={page}&size={size}";
        /// <summary>
        /// Every admin filter is always written to the query, null ones as empty values, and only
        /// search, owner mobile and owner name are escaped. ContainVirtual and States are appended
        /// only when they are non-null.
        /// </summary>
        public static string AdminGetAllBooth(GetAllBoothsRequest request, int? page, int? size, string search,string sortDir, string sortColumnName)
        {
            var url=$"{Url.CoreApi}/v1/fa/Admin/Booth/List?page={page}&size={size}&Name={Uri.EscapeDataString(search ?? string.Empty)}&boothType={request.BoothType}&field={request.Field}&province={request.Province}&country={request.Country}&ownerMobile={Uri.EscapeDataString(request.OwnerMobile ?? string.Empty)}&ownerName={Uri.EscapeDataString(request.OwnerName ?? string.Empty)}&dir={sortDir}&orderby={sortColumnName}";
            if(request.ContainVirtual is not null)
            {
                url +=  $"&containVirtual={request.ContainVirtual}";
            }
            if (request.States is not null)
            {
                url +=  $"&states={request.States}";
            }
            return url;
        }
        public static string GetAllBoothFields(int? page, int? size) =>
            $"{Url.CoreApi}/v1/fa/BoothType/Field/List?page={page}&size={size}";
        public static string GetBoothFields(int? boothTypeId,int? page, int? size) =>
            $"{Url.CoreApi}/v1/fa/BoothType/{boothTypeId}/Field/List?page={page}&size={size}";
        public static string GetExhibitors(int? page, int? size) => $"{Url.CoreApi}/v1/fa/Exhibitor/List?page={page}&size={size}";
        public static string GetExhibitorsByBoothId(int? page, int? size,int boothId) => $"{Url.CoreApi}/v1/fa/Admin/Exhibitor/List?page={page}&size={size}&boothId={boothId}";
        public static string GetCountries = $"{Url.CoreApi}/v1/fa/App/Country/List";
        public static string GetProvinces = $"{Url.CoreApi}/v1/fa/App/Province/List";
        /// <summary>
        /// The doubled braces leave a literal {0} in the string, which must be filled, for example
        /// with string.Format, before the URL is usable; AddExhibitor and RemoveExhibitor work the
        /// same way.
        /// </summary>
        public static string RegisterBooth = $"{Url.CoreApi}/v1/{{0}}/Register/Booth";
        public static string GetInterests = $"{Url.CoreApi}/v1/fa/Interest/List";
        /// <summary>
        /// GetBoothRegisterState and GetBooth hold the same path.
        /// </summary>
        public static string GetBoothRegisterState = $"{Url.CoreApi}/v1/fa/User/Booth/Mine";
        public static string GetBooth= $"{Url.CoreApi}/v1/fa/User/Booth/Mine";
        public static string GetInterViewDates = $"{Url.CoreApi}/v1/fa/Register/Booth/InterviewDate";
        public static string SelectInterViewDate = $"{Url.CoreApi}/v1/fa/Register/Booth/InterviewDate";
        public static string CancelInterViewDate = $"{Url.CoreApi}/v1/fa/Register/Booth/InterviewDate/Cancel";
        /// <summary>
        /// Ends with a slash so an id segment can be appended directly; EditBooth uses the same
        /// base.
        /// </summary>
        public static string GetBoothById = $"{Url.CoreApi}/v1/fa/Booth/";
        public static string EditBooth = $"{Url.CoreApi}/v1/fa/Booth/";
        public static string GetExhibitorCapacity = $"{Url.CoreApi}/v1/fa/Exhibitor/Capacity";
        public static string BuyExtraExhibitor = $"{Url.CoreApi}/v1/fa/Exhibitor/BuyExtra";
        public static string AddExhibitor = $"{Url.CoreApi}/v1/{{0}}/Exhibitor";
        public static string RemoveExhibitor = $"{Url.CoreApi}/v1/{{0}}/Exhibitor";
    }
}

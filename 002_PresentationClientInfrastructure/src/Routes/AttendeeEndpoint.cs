/*
 * Builds the attendee list query, adding province, country and interest filters only when each is
 * set, while an interest value of 999999 switches to a separate similar-users URL.
 */
using Shared.Requests.Exhibition.Attendee;

namespace Presentation.Client.Infrastructure.Routes;

public class AttendeeEndpoint
{
    public static string GetAll(GetAllAttendeesRequest request, int? page, int? size, string search)
    {
        var url = $"{Url.CoreApi}/v1/fa/Users/Attendee/List?page={page}&size={size}&name={Uri.EscapeDataString(search ?? string.Empty)}";
        if (request.Province is not null)
        {
            url += $"&province={request.Province}";
        }

        if (request.Country is not null)
        {
            url += $"&country={request.Country}";
        }

        if (request.Interest is not null)
        {
            url += $"&Interests={request.Interest}";
        }

        // This replaces the whole URL, so the search name and all filters added above are dropped
        // and only page and size remain.
        if (request.Interest == 999999)
        {
            url = $"{Url.CoreApi}/v1/fa/User/SimilarUsers?page={page}&size={size}";
        }

        return url;
    }
}

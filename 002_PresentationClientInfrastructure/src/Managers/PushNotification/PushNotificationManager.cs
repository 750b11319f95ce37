/*
 * Client for push notifications with two calls: a paged list and a send. Both go through the
 * injected HttpClient and turn the reply into an IResult via the To<T> or ToResult extension.
 */
using Presentation.Client.Infrastructure.Extensions;
using Presentation.Client.Infrastructure.Routes;
using Shared.Requests.Exhibition.PushNotification;
using Shared.Responses.Exhibition.PushNotification;
using Shared.Wrapper;
using System.Net.Http.Json;

namespace Presentation.Client.Infrastructure.Managers.PushNotification;

public class PushNotificationManager : IPushNotificationManager
{
    private readonly HttpClient _httpClient;

    public PushNotificationManager(HttpClient httpClient)
    {
        _httpClient = httpClient;
    }

    public async Task<IResult<PaginatedList<PushNotificationResponse>>> GetAllAsync(int page, int size)
    {
        var response = await _httpClient.GetAsync(PushNotificationEndpoint.GetAll(page, size));

        return await response.To<PaginatedList<PushNotificationResponse>>();
    }

    public async Task<IResult<string>> AddAsync(PushNotificationRequest request)
    {
        // Posts to the Send route, and there is no edit or delete counterpart in this class.
        var response = await _httpClient.PostAsJsonAsync(PushNotificationEndpoint.Send, request);

        return await response.ToResult();
    }
}

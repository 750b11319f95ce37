/*
 * Declares the client-side contract for push notifications: a paged listing and an add call, each
 * result wrapped in IResult.
 */
using Shared.Requests.Exhibition.PushNotification;
using Shared.Responses.Exhibition.PushNotification;
using Shared.Wrapper;

namespace Presentation.Client.Infrastructure.Managers.PushNotification;

public interface IPushNotificationManager : IManager
{
    Task<IResult<PaginatedList<PushNotificationResponse>>> GetAllAsync(int page, int size);
    Task<IResult<string>> AddAsync(PushNotificationRequest request);
}

namespace Shared.Requests.Exhibition.PushNotification
{
    public class PushNotificationRequest
    {
    }
}

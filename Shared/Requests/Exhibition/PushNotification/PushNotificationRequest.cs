/*
 * Notification with a title and body per language and an image URL. Condition and OnClick start as
 * new objects, so neither is null on a fresh instance.
 */
namespace Shared.Requests.Exhibition.PushNotification
{
    public class PushNotificationRequest
    {
        public string Title_Fa { get; set; }
        public string Body_Fa { get; set; }
        public string Title_En { get; set; }
        public string Body_En { get; set; }
        public string ImageUrl { get; set; }
        public PushNotificationConditionRequest Condition { get; set; } = new();
        public PushNotificationOnClickRequest OnClick { get; set; } = new();
    }
}

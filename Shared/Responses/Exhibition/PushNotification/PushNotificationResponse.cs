/*
 * Holds a notification's Id together with its title and body, each as _Fa and _En strings.
 */
namespace Shared.Responses.Exhibition.PushNotification
{
    public class PushNotificationResponse
    {
        public int Id { get; set; }
        public string Title_Fa { get; set; }
        public string Body_Fa { get; set; }
        public string Title_En { get; set; }
        public string Body_En { get; set; }
    }
}

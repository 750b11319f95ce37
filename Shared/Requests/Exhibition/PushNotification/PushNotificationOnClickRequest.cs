namespace Shared.Requests.Exhibition.PushNotification
{
    /// <summary>What the app opens when the notification is tapped.</summary>
    public class PushNotificationOnClickRequest
    {
        public string Section { get; set; }
        public string Param1 { get; set; }
        public string Param2 { get; set; }
    }
}

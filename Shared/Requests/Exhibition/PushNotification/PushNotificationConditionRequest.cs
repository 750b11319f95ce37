/*
 * Targeting filters: an optional ticket id and role id, plus id lists for all-of and one-of
 * interests, users and devices. Every list starts null.
 */
namespace Shared.Requests.Exhibition.PushNotification
{
    /// <summary>Who gets the notification.</summary>
    public class PushNotificationConditionRequest
    {
        public int? MustHaveTicketId { get; set; }
        public int? MustHaveRoleId { get; set; }
        public List<int> MustHaveAllOfTheseInterests { get; set; }
        public List<int> MustHaveOneOfTheseInterests { get; set; }
        public List<int> UserIds { get; set; }
        public List<int> SendOnlyToTheseDevices { get; set; }
    }
}

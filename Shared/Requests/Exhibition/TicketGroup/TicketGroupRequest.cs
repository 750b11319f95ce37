namespace Shared.Requests.Exhibition.TicketGroup
{
    public class TicketGroupRequest
    {
        public string Id { get; set; }
    }
}

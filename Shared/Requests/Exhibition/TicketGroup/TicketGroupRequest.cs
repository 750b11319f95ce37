/*
 * Ticket group with a string Id, [Required] Fa and En names and optional descriptions.
 */
using System.ComponentModel.DataAnnotations;

namespace Shared.Requests.Exhibition.TicketGroup
{
    public class TicketGroupRequest
    {
        public string Id { get; set; }
        [Required]
        public string Name_Fa { get; set; }
        [Required]
        public string Name_En { get; set; }
        public string Description_Fa { get; set; }
        public string Description_En { get; set; }
    }
}

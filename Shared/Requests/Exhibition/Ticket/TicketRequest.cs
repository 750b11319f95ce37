/*
 * Ticket model; the Fa and En names are [Required], the descriptions are optional, and IsHidden
 * defaults to false.
 */
using System.ComponentModel.DataAnnotations;

namespace Shared.Requests.Exhibition.Ticket
{
    public class TicketRequest
    {
        public int Id { get; set; }
        [Required]
        public string Name_Fa { get; set; }
        [Required]
        public string Name_En { get; set; }
        public string Description_Fa { get; set; }
        public string Description_En { get; set; }
        public bool IsHidden { get; set; }
    }
}

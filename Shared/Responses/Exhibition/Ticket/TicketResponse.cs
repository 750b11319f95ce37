/*
 * Describes a ticket by Id, _Fa/_En names and descriptions, and the flags IsHidden, Purchasable
 * and Checked, each false unless set.
 */
namespace Shared.Responses.Exhibition.Ticket
{
    public class TicketResponse
    {
        public bool IsHidden { get; set; }
        public int Id { get; set; }
        public string Name_Fa { get; set; }
        public string Name_En { get; set; }
        public bool Purchasable { get; set; }
        public bool Checked { get; set; }
        public string Description_En { get; set; }
        public string Description_Fa { get; set; }
    }
}

/*
 * Reports three integer exhibitor counts: Bought, Default and Assigned.
 */
namespace Shared.Responses.Exhibition.Booth
{
    public class ExhibitorCapacityResponse
    {
        public int Bought { get; set; }
        public int Default { get; set; }
        public int Assigned { get; set; }
    }
}

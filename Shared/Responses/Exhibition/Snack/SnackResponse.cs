/*
 * Describes a snack by Id and names, with a decimal TotalCapacity alongside an integer
 * UsedCapacity.
 */
namespace Shared.Responses.Exhibition.Snack
{
    public class SnackResponse
    {
        public int Id { get; set; }
        public string Name_Fa { get; set; }
        public string Name_En { get; set; }
        public decimal TotalCapacity { get; set; }
        public int UsedCapacity { get; set; }
    }
}

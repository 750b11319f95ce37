/*
 * Snack with Fa and En names and a decimal TotalCapacity.
 */
namespace Shared.Requests.Exhibition.Snack
{
    public class SnackRequest
    {
        public int Id { get; set; }
        public string Name_Fa { get; set; }
        public string Name_En { get; set; }
        public decimal TotalCapacity { get; set; }
    }
}

/*
 * Groups a booth type's Id and _Fa/_En titles with its list of BoothRentOptionResponse options.
 */
namespace Shared.Responses.Exhibition.Booth
{
    public class BoothTypeResponse
    {
        public int Id { get; set; }
        public string Title_Fa { get; set; }
        public string Title_En { get; set; }
        public List<BoothRentOptionResponse> Options { get; set; }
    }
}

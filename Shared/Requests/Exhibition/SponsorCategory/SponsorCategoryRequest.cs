/*
 * Holds only an int Id.
 */
namespace Shared.Requests.Exhibition.SponsorCategory
{
    public class SponsorCategoryRequest
    {
        public int Id { get; set; }
    }
}

/*
 * Holds a sponsor category's Id and Name_Fa; it has no _En name.
 */
namespace Shared.Responses.Exhibition.SponsorCategory
{
    public class SponsorCategoryResponse
    {
        public int Id { get; set; }
        public string Name_Fa { get; set; }
    }
}

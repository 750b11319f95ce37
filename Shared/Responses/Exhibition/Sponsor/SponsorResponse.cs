/*
 * Describes a sponsor by Id, Logo, Link and _Fa/_En names and descriptions, with a non-nullable
 * CategoryId that is 0 unless it is set.
 */
namespace Shared.Responses.Exhibition.Sponsor
{
    public class SponsorResponse
    {
        public int Id { get; set; }
        public string Name_Fa { get; set; }
        public string Logo { get; set; }
        public string Name_En { get; set; }
        public string Description_Fa { get; set; }
        public string Description_En { get; set; }
        public string Link { get; set; }
        public int CategoryId { get; set; }
    }
}

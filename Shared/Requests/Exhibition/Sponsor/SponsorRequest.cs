/*
 * Sponsor model; only Logo is [Required], so the names may be blank, and CategoryId is a plain int
 * that defaults to 0.
 */
using System.ComponentModel.DataAnnotations;

namespace Shared.Requests.Exhibition.Sponsor
{
    public class SponsorRequest
    {
        public int Id { get; set; }
        [Required]
        public string Logo { get; set; }
        public string Name_Fa { get; set; }
        public string Name_En { get; set; }
        public string Description_Fa { get; set; }
        public string Description_En { get; set; }
        public string Link { get; set; }
        public int CategoryId { get; set; }
    }
}

/*
 * Location model; Image and both names are [Required], so null, empty or blank values fail
 * validation.
 */
using System.ComponentModel.DataAnnotations;

namespace Shared.Requests.Exhibition.Location
{
    public class LocationRequest
    {
        public int Id { get; set; }
        [Required]
        public string Image { get; set; }
        [Required]
        public string Name_Fa { get; set; }
        [Required]
        public string Name_En { get; set; }
    }
}

/*
 * Field model; BoothTypeId is a nullable int under [Required], so a missing booth type fails
 * validation.
 */
using System.ComponentModel.DataAnnotations;

namespace Shared.Requests.Exhibition.Field
{
    public class FieldRequest
    {
        public int Id { get; set; }
        [Required]
        public int? BoothTypeId { get; set; }
        [Required]
        public string Title_Fa { get; set; }
        public string Title_En { get; set; }
    }
}

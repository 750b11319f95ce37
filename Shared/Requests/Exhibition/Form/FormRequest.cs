/*
 * Form model; only Name_Fa is [Required], while Name_En and Slug may be null.
 */
using System.ComponentModel.DataAnnotations;

namespace Shared.Requests.Exhibition.Form
{
    public class FormRequest
    {
        public int Id { get; set; }
        [Required]
        public string Name_Fa { get; set; }
        public string Name_En { get; set; }
        public string Slug { get; set; }
    }
}

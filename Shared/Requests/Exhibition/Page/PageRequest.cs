/*
 * Page model with Fa and En text and keywords, active flags, and button text and links per
 * language.
 */
using System.ComponentModel.DataAnnotations;

namespace Shared.Requests.Exhibition.Page
{
    public class PageRequest
    {
        public int Id { get; set; }
        public string Title_Fa { get; set; }
        public string Title_En { get; set; }
        public string Description_Fa { get; set; }
        public string Description_En { get; set; }
        /// <summary>
        /// ForEn is a [Required] string here, unlike the int ForEn in EventRequest, so a null,
        /// empty or blank value fails validation.
        /// </summary>
        [Required]
        public string ForEn { get; set; }
        public string Content_Fa { get; set; }
        public string Content_En { get; set; }
        public string Keywords_Fa { get; set; }
        public string Keywords_En { get; set; }
        public bool IsActive { get; set; }
        /// <summary>
        /// IsButtonActive is a separate flag; no attribute ties the button text and link fields to
        /// it.
        /// </summary>
        public bool IsButtonActive { get; set; }
        public string ButtonText_Fa { get; set; }
        public string ButtonText_En { get; set; }
        public string ButtonLink_Fa { get; set; }
        public string ButtonLink_En { get; set; }
    }
}

/*
 * Event form model with Fa and En text pairs; only EventBg and EventImage are [Required], so a
 * blank value in either fails validation.
 */
using System.ComponentModel.DataAnnotations;

namespace Shared.Requests.Exhibition.Event
{
    public class EventRequest
    {
        /// <summary>
        /// EventImages and Images are separate lists, both null until set: one holds
        /// EventImageRequest objects, the other plain strings.
        /// </summary>
        public List<EventImageRequest> EventImages { get; set; }
        public List<string> Images { get; set; }
        public int Id { get; set; }
        public string Title_Fa { get; set; }
        public string Title_En { get; set; }
        public string Description_Fa { get; set; }
        public string Description_En { get; set; }
        public string Link_Fa { get; set; }
        public string Link_En { get; set; }
        public string Price_Fa { get; set; }
        public string Price_En { get; set; }
        public string LinkTitle_Fa { get; set; }
        public string LinkTitle_En { get; set; }
        public string Content_Fa { get; set; }
        public string Content_En { get; set; }
        [Required]
        public string EventBg { get; set; }
        [Required]
        public string EventImage { get; set; }
        public string LiveShow { get; set; }
        /// <summary>
        /// Dates and times are free strings per language, so this type does no parsing or range
        /// check.
        /// </summary>
        public string Date_Fa { get; set; }
        public string Time_Fa { get; set; }
        public string Date_En { get; set; }
        public string Time_En { get; set; }
        public int Priority { get; set; }
        /// <summary>
        /// ForEn is an int rather than a bool, so values other than 0 and 1 are accepted.
        /// </summary>
        public int ForEn { get; set; }
    }
}

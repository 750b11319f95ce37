/*
 * Gathers a virtual booth's content: stands, videos and documents as nested lists that start null,
 * plus branding and text fields, and a nullable BoothId.
 */
using System.ComponentModel.DataAnnotations;

namespace Shared.Responses.Exhibition.Booth
{
    public class VirtualBoothFullInfoResponse
    {
        public int? BoothId { get; set; }
        public List<VirtualBoothStandResponse> Stands { get; set; }
        public List<VirtualBoothVideoResponse> Videos { get; set; }
        public List<VirtualBoothDocumentResponse> Documents { get; set; }
        /// <summary>
        /// Logo is the only field marked Required, so DataAnnotations validation fails when it is
        /// null, empty or whitespace.
        /// </summary>
        [Required]
        public string Logo { get; set; }
        public string HexColor { get; set; }
        public string Domain { get; set; }
        public string Name_Fa { get; set; }
        public string Name_En { get; set; }
        public string Description_Fa { get; set; }
        public string Description_En { get; set; }
    }
}

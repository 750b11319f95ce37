/*
 * Describes one virtual-booth document with a title, a PDF and an image, each given as separate
 * _Fa and _En strings.
 */
namespace Shared.Responses.Exhibition.Booth
{
    public class VirtualBoothDocumentResponse
    {
        public string Title_Fa { get; set; }
        public string Title_En { get; set; }
        public string Pdf_Fa { get; set; }
        public string Pdf_En { get; set; }
        public string Image_Fa { get; set; }
        public string Image_En { get; set; }
    }
}

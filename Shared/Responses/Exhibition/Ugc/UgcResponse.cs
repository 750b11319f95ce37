/*
 * Holds an entry's Id together with a title and a description, each as _Fa and _En strings.
 */
namespace Shared.Responses.Exhibition.Ugc
{
    public class UgcResponse
    {
        public int Id { get; set; }
        public string Title_Fa { get; set; }
        public string Title_En { get; set; }
        public string Description_Fa { get; set; }
        public string Description_En { get; set; }
    }
}

/*
 * Holds a news item's Id with a title and content, each as _Fa and _En strings.
 */
namespace Shared.Responses.Exhibition.News
{
    public class NewsResponse
    {
        public int Id { get; set; }
        public string Title_Fa { get; set; }
        public string Title_En { get; set; }
        public string Content_Fa { get; set; }
        public string Content_En { get; set; }
    }
}

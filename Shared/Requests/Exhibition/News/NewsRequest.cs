/*
 * News item with a title and content in Fa and En; no property here carries a validation
 * attribute.
 */
namespace Shared.Requests.Exhibition.News
{
    public class NewsRequest
    {
        public int Id { get; set; }
        public string Title_Fa { get; set; }
        public string Title_En { get; set; }
        public string Content_Fa { get; set; }
        public string Content_En { get; set; }
    }
}

namespace Shared.Requests.Exhibition.News
{
    public class NewsRequest
    {
        public int Id { get; set; }
    }
}

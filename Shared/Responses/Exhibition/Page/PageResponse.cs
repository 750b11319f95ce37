namespace Shared.Responses.Exhibition.Page
{
    public class PageResponse
    {
        public int Id { get; set; }
        public string Title_En { get; set; }
        public string Title_Fa { get; set; }
    }
}

namespace Shared.Responses.Exhibition.Page
{
    public class PageResponse
    {
    }
}

/*
 * Empty request type; an instance carries no data.
 */
namespace Shared.Requests.Exhibition.Blog
{
    public class BlogRequest
    {
    }
}

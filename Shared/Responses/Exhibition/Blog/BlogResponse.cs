/*
 * Declares BlogResponse as an empty class whose instances expose no properties.
 */
namespace Shared.Responses.Exhibition.Blog
{
    public class BlogResponse
    {
    }
}

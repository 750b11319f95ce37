/*
 * Registers a two-way map between BlogResponse and BlogRequest, pairing members by name.
 */
using Shared.Requests.Exhibition.Blog;
using Shared.Responses.Exhibition.Blog;

namespace Presentation.Client.Infrastructure.Mappings;

public class BlogProfile : Profile
{
    public BlogProfile()
    {
        CreateMap<BlogResponse, BlogRequest>().ReverseMap();
    }
}

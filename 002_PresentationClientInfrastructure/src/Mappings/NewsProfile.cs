/*
 * Registers a two-way map between NewsResponse and NewsRequest, pairing members by name.
 */
using Shared.Requests.Exhibition.News;
using Shared.Responses.Exhibition.News;

namespace Presentation.Client.Infrastructure.Mappings;

public class NewsProfile : Profile
{
    public NewsProfile()
    {
        CreateMap<NewsResponse, NewsRequest>().ReverseMap();
    }
}

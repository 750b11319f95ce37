/*
 * Registers a two-way map between PageResponse and PageRequest, pairing members by name.
 */
using Shared.Requests.Exhibition.Page;
using Shared.Responses.Exhibition.Page;

namespace Presentation.Client.Infrastructure.Mappings;

public class PageProfile : Profile
{
    public PageProfile()
    {
        CreateMap<PageResponse, PageRequest>().ReverseMap();
    }
}

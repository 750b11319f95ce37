/*
 * Registers a two-way map between ExecutiveResponse and ExecutiveRequest, so each converts to the
 * other.
 */
using Shared.Requests.Exhibition.Executive;
using Shared.Responses.Exhibition.Executive;

namespace Presentation.Client.Infrastructure.Mappings;

public class ExecutiveProfile : Profile
{
    public ExecutiveProfile()
    {
        CreateMap<ExecutiveResponse, ExecutiveRequest>().ReverseMap();
    }
}

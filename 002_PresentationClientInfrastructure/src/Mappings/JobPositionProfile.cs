/*
 * Registers a two-way map between JobPositionResponse and JobPositionRequest, so each converts to
 * the other.
 */
using Shared.Requests.Exhibition.JobPosition;
using Shared.Responses.Exhibition.JobPosition;

namespace Presentation.Client.Infrastructure.Mappings;

public class JobPositionProfile : Profile
{
    public JobPositionProfile()
    {
        CreateMap<JobPositionResponse, JobPositionRequest>().ReverseMap();
    }
}

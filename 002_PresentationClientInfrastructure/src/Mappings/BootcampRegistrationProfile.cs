/*
 * Registers a two-way map between BootcampRegistrationResponse and BootcampRegistrationRequest, so
 * either builds the other by member name.
 */
using Shared.Requests.Exhibition.BootcampRegistration;
using Shared.Responses.Exhibition.BootcampRegistration;

namespace Presentation.Client.Infrastructure.Mappings;

public class BootcampRegistrationProfile : Profile
{
    public BootcampRegistrationProfile()
    {
        CreateMap<BootcampRegistrationResponse, BootcampRegistrationRequest>().ReverseMap();
    }
}

/*
 * Registers a two-way map between SnackResponse and SnackRequest, pairing members by name.
 */
using Shared.Requests.Exhibition.Snack;
using Shared.Responses.Exhibition.Snack;

namespace Presentation.Client.Infrastructure.Mappings;

public class SnackProfile : Profile
{
    public SnackProfile()
    {
        CreateMap<SnackResponse, SnackRequest>().ReverseMap();
    }
}

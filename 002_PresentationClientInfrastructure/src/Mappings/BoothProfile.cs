/*
 * Registers a two-way map between the booth edit response and the edit request, pairing members by
 * name.
 */
using Shared.Requests.Exhibition.Booth;
using Shared.Responses.Exhibition.Booth;

namespace Presentation.Client.Infrastructure.Mappings;

public class BoothProfile : Profile
{
    public BoothProfile()
    {
        CreateMap<EditBoothResponse, EditBoothRequest>().ReverseMap();
    }
}

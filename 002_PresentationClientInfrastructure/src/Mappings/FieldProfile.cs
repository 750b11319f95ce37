/*
 * Registers a two-way map between FieldResponse and FieldRequest, pairing members by name.
 */
using Shared.Requests.Exhibition.Field;
using Shared.Responses.Exhibition.Field;

namespace Presentation.Client.Infrastructure.Mappings;

public class FieldProfile : Profile
{
    public FieldProfile()
    {
        CreateMap<FieldResponse, FieldRequest>().ReverseMap();
    }
}

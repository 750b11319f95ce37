/*
 * Registers two-way maps for programs and for sub-programs, each pairing a response type with its
 * request type.
 */
using Shared.Requests.Exhibition.Program;
using Shared.Responses.Exhibition.Program;

namespace Presentation.Client.Infrastructure.Mappings;

public class ProgramProfile : Profile
{
    public ProgramProfile()
    {
        CreateMap<ProgramResponse, ProgramRequest>().ReverseMap();
        CreateMap<SubProgramResponse, SubProgramRequest>().ReverseMap();
    }
}

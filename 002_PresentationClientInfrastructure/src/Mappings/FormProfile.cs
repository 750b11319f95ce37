/*
 * Registers four two-way form maps: the inputless form response with FormRequest, FormResponse
 * with UserFormRequest, and FormInputResponse with both input request types.
 */
using Shared.Requests.Exhibition.Form;
using Shared.Responses.Exhibition.Form;

namespace Presentation.Client.Infrastructure.Mappings;

public class FormProfile : Profile
{
    public FormProfile()
    {
        CreateMap<FormWithOutInputsResponse, FormRequest>().ReverseMap();
        CreateMap<FormInputResponse, FormInputRequest>().ReverseMap();
        CreateMap<FormResponse, UserFormRequest>().ReverseMap();
        CreateMap<FormInputResponse, UserFormInputRequest>().ReverseMap();
    }
}

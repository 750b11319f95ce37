/*
 * Describes a form by Id and _Fa/_En names, together with its list of inputs.
 */
namespace Shared.Responses.Exhibition.Form
{
    public class FormResponse
    {
        public int Id { get; set; }
        public string Name_Fa { get; set; }
        public string Name_En { get; set; }
        public List<FormInputResponse> Inputs { get; set; }
    }
}

/*
 * Describes a form by Id, its names and a Slug, without any list of inputs.
 */
namespace Shared.Responses.Exhibition.Form
{
    public class FormWithOutInputsResponse
    {
        public string Name_Fa { get; set; }
        public int Id { get; set; }
        public string Name_En { get; set; }
        public string Slug { get; set; }
    }
}

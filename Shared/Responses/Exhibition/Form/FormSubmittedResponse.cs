namespace Shared.Responses.Exhibition.Form
{
    public class FormSubmittedResponse
    {
        public int? FormId { get; set; }
    }
}

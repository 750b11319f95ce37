namespace Shared.Responses.Exhibition.Form
{
    public class FormResponse
    {
        public int Id { get; set; }
    }
}

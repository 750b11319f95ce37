namespace Shared.Requests.Exhibition.Form
{
    public class FormRequest
    {
        public string Id { get; set; }
    }
}

namespace Shared.Responses.Exhibition.Form
{
    public class FormWithOutInputsResponse
    {
        public string Name_Fa { get; set; }
    }
}

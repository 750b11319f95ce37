namespace Shared.Requests.Exhibition.Form
{
    public class UpdateFormInputsRequest
    {
    }
}

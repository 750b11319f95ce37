namespace Shared.Responses.Exhibition.Field
{
    public class FieldResponse
    {
    }
}

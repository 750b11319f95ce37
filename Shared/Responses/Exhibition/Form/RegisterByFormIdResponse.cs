/*
 * Declares RegisterByFormIdResponse with an empty body and no properties.
 */
namespace Shared.Responses.Exhibition.Form
{
    public class RegisterByFormIdResponse
    {
    }
}

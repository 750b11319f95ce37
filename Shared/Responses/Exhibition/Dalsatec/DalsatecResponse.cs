/*
 * Declares DalsatecResponse without members, so it holds no data.
 */
namespace Shared.Responses.Exhibition.Dalsatec
{
    public class DalsatecResponse
    {
    }
}

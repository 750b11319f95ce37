/*
 * Empty request type whose instances carry no fields.
 */
namespace Shared.Requests.Exhibition.Scan
{
    public class ScanUserRequest
    {
    }
}

/*
 * Declares ScanUserResponse without members, so it holds no data.
 */
namespace Shared.Responses.Exhibition.Scan
{
    public class ScanUserResponse
    {
    }
}

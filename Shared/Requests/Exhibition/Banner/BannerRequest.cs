/*
 * Empty request type with no properties, so it serializes as {}.
 */
namespace Shared.Requests.Exhibition.Banner
{
    public class BannerRequest
    {
    }
}

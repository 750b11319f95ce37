/*
 * Declares BannerResponse with no members, so it serializes as an empty object.
 */
namespace Shared.Responses.Exhibition.Banner
{
    public class BannerResponse
    {
    }
}

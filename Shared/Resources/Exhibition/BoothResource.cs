/*
 * Declares BoothResource under the exhibition resources namespace, with no members at all.
 */
namespace Shared.Resources.Exhibition
{
    public class BoothResource
    {
    }
}

/*
 * Holds ExtraCount, a plain int that is 0 until set.
 */
namespace Shared.Requests.Exhibition.Booth
{
    public class BuyExtraExhibitorRequest
    {
        public int ExtraCount { get; set; }
    }
}

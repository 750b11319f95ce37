/*
 * Holds one interest entry as a Code together with its Presentation text.
 */
namespace Shared.Responses.Exhibition.Booth
{
    public class InterestItemResponse
    {
        public string Code { get; set; }
        public string Presentation { get; set; }
    }
}

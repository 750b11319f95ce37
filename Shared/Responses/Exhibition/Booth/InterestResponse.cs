/*
 * Names an interest group and lists its InterestItemResponse entries under List.
 */
namespace Shared.Responses.Exhibition.Booth
{
    public class InterestResponse
    {
        public string Name { get; set; }
        public List<InterestItemResponse> List { get; set; }
    }
}

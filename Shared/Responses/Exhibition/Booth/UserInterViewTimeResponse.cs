/*
 * Pairs an InterViewTimeResponse with a code string; both properties are named in lower case.
 */
namespace Shared.Responses.Exhibition.Booth
{
    public class UserInterViewTimeResponse
    {
        public InterViewTimeResponse time { get; set; }
        public string code { get; set; }
    }
}

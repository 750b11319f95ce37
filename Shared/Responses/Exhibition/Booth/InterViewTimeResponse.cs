/*
 * Wraps a single start DateTime in a property named in lower case.
 */
namespace Shared.Responses.Exhibition.Booth
{
    public class InterViewTimeResponse
    {
        public DateTime start { get; set; }
    }
}

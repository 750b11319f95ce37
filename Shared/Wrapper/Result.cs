/*
 * The untyped outcome: a Succeeded flag, a Title and a Status, as IResult declares.
 */
namespace Shared.Wrapper
{
    public class Result : IResult
    {
        public bool Succeeded { get; set; }
        public string Title { get; set; }
        public int Status { get; set; }
    }
}

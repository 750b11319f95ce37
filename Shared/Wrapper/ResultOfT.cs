/*
 * Result plus a typed Data value, which satisfies IResult<T>.
 */
namespace Shared.Wrapper
{
    public class Result<T> : Result, IResult<T>
    {
        public T Data { get; set; }
    }
}

/*
 * Adds a typed Data value to the Succeeded, Title and Status of IResult.
 */
namespace Shared.Wrapper
{
    public interface IResult<T> : IResult
    {
        T Data { get; set; }
    }
}

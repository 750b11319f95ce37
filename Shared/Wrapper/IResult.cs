namespace Shared.Wrapper
{
    public interface IResult
    {
        bool Succeeded { get; set; }

        /// <summary>The message to show when the call failed.</summary>
        string Title { get; set; }

        /// <summary>The HTTP status code of the answer.</summary>
        int Status { get; set; }
    }
}

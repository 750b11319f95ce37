/*
 * Holds a job position's Id and its _Fa and _En titles.
 */
namespace Shared.Responses.Exhibition.JobPosition
{
    public class JobPositionResponse
    {
        public int Id { get; set; }
        public string Title_Fa { get; set; }
        public string Title_En { get; set; }
    }
}

/*
 * Job position with a string Id and a title per language.
 */
namespace Shared.Requests.Exhibition.JobPosition
{
    public class JobPositionRequest
    {
        public string Id { get; set; }
        public string Title_Fa { get; set; }
        public string Title_En { get; set; }
    }
}

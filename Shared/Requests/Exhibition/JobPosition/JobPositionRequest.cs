namespace Shared.Requests.Exhibition.JobPosition
{
    public class JobPositionRequest
    {
        public string Id { get; set; }
    }
}

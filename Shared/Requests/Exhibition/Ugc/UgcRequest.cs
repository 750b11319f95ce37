namespace Shared.Requests.Exhibition.Ugc
{
    public class UgcRequest
    {
        public int Id { get; set; }
    }
}

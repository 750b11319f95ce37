namespace Shared.Requests.Exhibition.Snack
{
    public class SnackRequest
    {
        public int Id { get; set; }
    }
}

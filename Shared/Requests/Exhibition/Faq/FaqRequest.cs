namespace Shared.Requests.Exhibition.Faq
{
    public class FaqRequest
    {
        public string Id { get; set; }
    }
}

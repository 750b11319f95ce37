namespace Shared.Requests.Exhibition.Field
{
    public class FieldRequest
    {
        public string Id { get; set; }
    }
}

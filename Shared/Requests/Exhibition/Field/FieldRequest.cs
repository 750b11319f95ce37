namespace Shared.Requests.Exhibition.Field
{
    public class FieldRequest
    {
        public int Id { get; set; }
        public int? BoothTypeId { get; set; }
        public string Title_Fa { get; set; }
        public string Title_En { get; set; }
    }
}

/*
 * Holds a field's Id, an optional BoothTypeId, and its _Fa and _En titles.
 */
namespace Shared.Responses.Exhibition.Field
{
    public class FieldResponse
    {
        public int Id { get; set; }
        public int? BoothTypeId { get; set; }
        public string Title_Fa { get; set; }
        public string Title_En { get; set; }
    }
}

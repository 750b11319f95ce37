/*
 * Holds a booth field's Id together with its Title_Fa and Title_En text.
 */
namespace Shared.Responses.Exhibition.Booth
{
    public class BoothFieldResponse
    {
        public int Id { get; set; }
        public string Title_Fa { get; set; }
        public string Title_En { get; set; }
    }
}

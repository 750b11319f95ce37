/*
 * Ugc item with a title and description in Fa and En, plus an int Id.
 */
namespace Shared.Requests.Exhibition.Ugc
{
    public class UgcRequest
    {
        public int Id { get; set; }
        public string Title_Fa { get; set; }
        public string Title_En { get; set; }
        public string Description_Fa { get; set; }
        public string Description_En { get; set; }
    }
}

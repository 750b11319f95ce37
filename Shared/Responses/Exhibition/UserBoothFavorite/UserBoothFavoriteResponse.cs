/*
 * Describes a favorite booth using a subset of the BoothResponse fields: Virtual data, Logo,
 * Name_Fa, BoothType and an optional Province. Its Id, however, is non-nullable here.
 */
using Shared.Responses.Exhibition.Booth;
namespace Shared.Responses.Exhibition.UserBoothFavorite
{
    public class UserBoothFavoriteResponse
    {
        public int Id { get; set; }
        public VirtualBoothFullInfoResponse Virtual { get; set; }
        public string Logo { get; set; }
        public string Name_Fa { get; set; }
        public int BoothType { get; set; }
        public int? Province { get; set; }
    }
}

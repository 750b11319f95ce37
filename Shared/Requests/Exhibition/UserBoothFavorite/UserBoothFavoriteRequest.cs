/*
 * Carries just an int Id.
 */
namespace Shared.Requests.Exhibition.UserBoothFavorite
{
    public class UserBoothFavoriteRequest
    {
        public int Id { get; set; }
    }
}

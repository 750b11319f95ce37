/*
 * Declares the client-side contract for booth favorites: a paged listing, an add call, and delete
 * by Id.
 */
using Shared.Requests.Exhibition.UserBoothFavorite;
using Shared.Responses.Exhibition.UserBoothFavorite;
using Shared.Wrapper;

namespace Presentation.Client.Infrastructure.Managers.UserBoothFavorite;

public interface IUserBoothFavoriteManager : IManager
{
    Task<IResult<PaginatedList<UserBoothFavoriteResponse>>> GetAllAsync(int page, int size);
    /// <summary>
    /// No edit method exists, so changing a favorite means deleting it and adding it again.
    /// </summary>
    Task<IResult<string>> AddAsync(UserBoothFavoriteRequest request);
    Task<IResult<string>> DeleteAsync(int Id);
}

/*
 * Declares the client-side calls for roles: lookup, paged listing, add, edit, delete, and the list
 * of permissions.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Shared.Requests.Identity;
using Shared.Responses.Identity;
using Shared.Wrapper;

namespace Presentation.Client.Infrastructure.Managers.Identity.Roles
{
    public interface IRoleManager : IManager
    {
        Task<IResult<RoleResponse>> GetAsync(int id);

        /// <summary>
        /// Page and page size are nullable; sorting is given by a direction string and a column
        /// name.
        /// </summary>
        Task<IResult<PaginatedList<RoleResponse>>> GetAllAsync(string search, int? page, int? pageSize,
            string sortDir, string sortColumnName);

        Task<IResult<string>> AddAsync(RoleRequest request);

        Task<IResult<string>> EditAsync(RoleRequest request);

        Task<IResult<string>> DeleteAsync(int id);

        Task<IResult<List<PermissionResponse>>> GetPermissionsAsync();
    }
}

/*
 * Gives the client access to role management on the server. Each method builds a route from
 * RolesEndpoint, makes one HTTP call on the shared HttpClient and converts the reply into an
 * IResult. The paged role list, a single role and the permission list are read with To<T> for
 * typed data. Add, edit and delete use ToResult<string>.
 */
using Presentation.Client.Infrastructure.Extensions;
using Presentation.Client.Infrastructure.Routes;
using Shared.Requests.Identity;
using Shared.Responses.Identity;
using Shared.Wrapper;
using System.Collections.Generic;
using System.Net.Http;
using System.Net.Http.Json;
using System.Threading.Tasks;

namespace Presentation.Client.Infrastructure.Managers.Identity.Roles
{
    public class RoleManager : IRoleManager
    {
        private readonly HttpClient _httpClient;

        public RoleManager(HttpClient httpClient)
        {
            _httpClient = httpClient;
        }

        public async Task<IResult<string>> DeleteAsync(int id)
        {
            // The id is interpolated into the path; for example, id 5 gives the Delete route
            // followed by "/5".
            var response = await _httpClient.DeleteAsync($"{RolesEndpoint.Delete}/{id}");
            return await response.ToResult<string>();
        }

        /// <summary>
        /// Every filter is optional. Nulls go unchanged to RolesEndpoint.GetAll, which decides how
        /// missing values appear in the route.
        /// </summary>
        public async Task<IResult<PaginatedList<RoleResponse>>> GetAllAsync(string search = null, int? page = null, 
            int? pageSize = null, string sortDir = null, string sortColumnName = null)
        {
            var response = await _httpClient.GetAsync(RolesEndpoint.GetAll(search, page, pageSize, sortDir, sortColumnName));
            return await response.To<PaginatedList<RoleResponse>>();
        }

        public async Task<IResult<string>> AddAsync(RoleRequest request)
        {
            var response = await _httpClient.PostAsJsonAsync(RolesEndpoint.Add, request);
            return await response.ToResult<string>();
        }

        public async Task<IResult<string>> EditAsync(RoleRequest request)
        {
            // The id in the path comes from request.Id, so the request must carry the id of an
            // existing role as well as its new values.
            var response = await _httpClient.PutAsJsonAsync(RolesEndpoint.Edit + "/" + request.Id, request);
            return await response.ToResult<string>();
        }

        public async Task<IResult<List<PermissionResponse>>> GetPermissionsAsync()
        {            
            var response = await _httpClient.GetAsync(RolesEndpoint.GetPermissions);
            return await response.To<List<PermissionResponse>>();
        }

        public async Task<IResult<RoleResponse>> GetAsync(int roleId)
        {
            var response = await _httpClient.GetAsync(RolesEndpoint.Get + "/" + roleId);
            return await response.To<RoleResponse>();
        }
    }
}

/*
 * Loads and saves one role together with its permission names. OnParametersSetAsync resets the
 * form and loads every permission for the checklist. On an edit route it also fetches the role and
 * maps it into the request. TogglePermission keeps request.Permissions in step with the ticks.
 * SubmitForm sends the request to EditAsync or AddAsync and tracks progress and outcome in
 * requesting, requestStatus and requestFailedError.
 */
using AutoMapper;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.Extensions.Localization;
using Presentation.Client.Infrastructure.Managers.Identity.Roles;
using Presentation.Client.Infrastructure.Mappings;
using Shared.Requests.Identity;
using Shared.Resources;
using Shared.Responses.Identity;
using Shared.Wrapper;

namespace Presentation.Client.Pages.Admin.Roles
{
    /// <summary>Creates or edits a role: its name and the permissions it holds, ticked from the full list.</summary>
    [Authorize]
    [Route("/role/create")]
    [Route("/role/edit/{Id:int}")]
    public partial class AddEdit
    {
        [Inject] private IRoleManager _roleManager { get; set; }
        [Inject] private NavigationManager _navigationManager { get; set; }
        [Inject] private IStringLocalizer<DisplayNameResource> NameLoc { get; set; }
        [Inject] private IStringLocalizer<CMSResource> CMSLoc { get; set; }

        [Parameter] public int? Id { get; set; }

        /// <summary>
        /// Permissions starts non-null so TogglePermission works even before any load finishes.
        /// </summary>
        private RoleRequest request = new() { Permissions = new() };
        private List<PermissionResponse> permissions = new();
        private bool requesting;
        /// <summary>
        /// Starts at 0. It becomes 1 after a successful save and 2 after a failed fetch or save.
        /// </summary>
        private int requestStatus;
        private string requestFailedError;

        protected override async Task OnParametersSetAsync()
        {
            // Runs on every parameter set, so unsaved ticks are discarded.
            request = new() { Permissions = new() };
            var permissionsResult = await _roleManager.GetPermissionsAsync();
            if (permissionsResult.Succeeded)
            {
                // If the permission load fails, the previous list is kept and no message is set.
                permissions = permissionsResult.Data;
            }
            if (Id.HasValue)
            {
                var result = await _roleManager.GetAsync(Id.Value);
                if (result.Succeeded)
                {
                    var mapper = new MapperConfiguration(c => c.AddProfile<RoleProfile>()).CreateMapper();
                    request = mapper.Map<RoleResponse, RoleRequest>(result.Data);
                    // If mapping leaves Permissions null, TogglePermission's Remove would throw.
                    // This restores an empty collection.
                    request.Permissions ??= new();
                }
                else
                {
                    requestStatus = 2;
                    requestFailedError = result.Title;
                }
            }
        }

        private void TogglePermission(string name, bool chosen)
        {
            // Removing first means a name that is already present is not added twice. For example,
            // ticking X twice keeps one X, and unticking removes it.
            request.Permissions.Remove(name);
            if (chosen)
            {
                request.Permissions.Add(name);
            }
        }

        private async Task SubmitForm()
        {
            requesting = true;
            IResult<string> result;
            if (Id.HasValue)
            {
                // The route Id decides which role is edited, whatever the mapping produced.
                request.Id = Id.Value;
                result = await _roleManager.EditAsync(request);
            }
            else
            {
                result = await _roleManager.AddAsync(request);
            }
            // Cleared once the call returns, whatever the result.
            requesting = false;
            if (result.Succeeded)
            {
                requestStatus = 1;
                // Status 1 is set just before going to the role list.
                _navigationManager.NavigateTo("/roles");
            }
            else
            {
                requestStatus = 2;
                requestFailedError = result.Title;
            }
        }
    }
}

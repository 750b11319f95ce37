/*
 * Runs the create/edit form for history entries, reached from two create addresses and one edit
 * address. When the address changes, OnParametersSetAsync resets the request and, with an Id,
 * loads the entry and maps it with an inline AutoMapper map from InotexResponse to InotexRequest.
 * SubmitAsync edits or adds, then returns to /inotexs or shows the server's Title in error.
 */
using AutoMapper;
using Microsoft.AspNetCore.Components;
using Microsoft.Extensions.Localization;
using Presentation.Client.Infrastructure.Managers.Dalsatec;
using Shared.Requests.Exhibition.Inotex;
using Shared.Resources;
using Shared.Responses.Exhibition.Inotex;

namespace Presentation.Client.Pages.Admin.Inotex
{
    /// <summary>Creates a history entry, or edits the one the route names; back to /inotexs on success.</summary>
    [Route("/dalsatec/create")]
    [Route("/inotex/create")]
    [Route("/inotex/edit/{Id:int}")]
    public partial class AddEdit
    {
        [Inject] private IInotexManager _inotexManager { get; set; }
        [Inject] private NavigationManager _navigationManager { get; set; }
        [Inject] private IStringLocalizer<DisplayNameResource> NameLoc { get; set; }
        [Inject] private IStringLocalizer<CMSResource> CMSLoc { get; set; }

        [Parameter] public int? Id { get; set; }

        private InotexRequest request = new();
        private string error;
        private string loadedUri;

        protected override async Task OnParametersSetAsync()
        {
            // Parameters are set again on re-renders; the form is reset only when the address changes.
            if (loadedUri == _navigationManager.Uri)
            {
                return;
            }
            loadedUri = _navigationManager.Uri;
            request = new();
            error = null;
            if (Id.HasValue)
            {
                var result = await _inotexManager.GetByIdAsync(Id.Value);
                if (result.Succeeded)
                {
                    // The map is built on each load and matches members by name; a destination
                    // member with no source match keeps its default.
                    var mapper = new MapperConfiguration(c => c.CreateMap<InotexResponse, InotexRequest>()).CreateMapper();
                    request = mapper.Map<InotexResponse, InotexRequest>(result.Data);
                }
                else
                {
                    error = result.Title;
                }
            }
        }

        private async Task SubmitAsync()
        {
            if (Id.HasValue)
            {
                // The request's id is text, so the route's number is converted; a create leaves it
                // unset.
                request.Id = Id.Value.ToString();
            }
            var result = Id.HasValue ? await _inotexManager.EditAsync(request) : await _inotexManager.AddAsync(request);
            if (result.Succeeded)
            {
                // Both create addresses return to the same list.
                _navigationManager.NavigateTo("/inotexs");
            }
            else
            {
                error = result.Title;
            }
        }
    }
}

/*
 * Runs the job position create/edit form. A fresh JobPositionRequest is built whenever the address
 * changes and, when the route has an Id, filled from the server through JobPositionProfile.
 * SubmitAsync edits when that Id is present and adds otherwise, returning to /jobpositions on
 * success. A failed load or save puts the server's Title in error and keeps the user on the page.
 */
using AutoMapper;
using Microsoft.AspNetCore.Components;
using Microsoft.Extensions.Localization;
using Presentation.Client.Infrastructure.Managers.JobPosition;
using Presentation.Client.Infrastructure.Mappings;
using Shared.Requests.Exhibition.JobPosition;
using Shared.Resources;
using Shared.Responses.Exhibition.JobPosition;

namespace Presentation.Client.Pages.Admin.JobPosition
{
    /// <summary>Creates a job position, or edits the one the route names; back to /jobpositions on success.</summary>
    [Route("/jobposition/create")]
    [Route("/jobPosition/edit/{Id:int}")]
    public partial class AddEdit
    {
        [Inject] private IJobPositionManager _jobPositionManager { get; set; }
        [Inject] private NavigationManager _navigationManager { get; set; }
        [Inject] private IStringLocalizer<DisplayNameResource> NameLoc { get; set; }
        [Inject] private IStringLocalizer<CMSResource> CMSLoc { get; set; }

        [Parameter] public int? Id { get; set; }

        private JobPositionRequest request = new();
        private string error;
        private string loadedUri;

        protected override async Task OnParametersSetAsync()
        {
            // Parameters are set again on re-renders; the form is reset only when the address changes.
            if (loadedUri == _navigationManager.Uri)
            {
                return;
            }
            // Recorded before the awaits, so a second parameter set that arrives during the load
            // is skipped.
            loadedUri = _navigationManager.Uri;
            request = new();
            error = null;
            if (Id.HasValue)
            {
                var result = await _jobPositionManager.GetByIdAsync(Id.Value);
                if (result.Succeeded)
                {
                    var mapper = new MapperConfiguration(c => c.AddProfile<JobPositionProfile>()).CreateMapper();
                    request = mapper.Map<JobPositionResponse, JobPositionRequest>(result.Data);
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
                // Converted to text because the request's id is a string.
                request.Id = Id.Value.ToString();
            }
            // Only the route Id decides between edit and add.
            var result = Id.HasValue ? await _jobPositionManager.EditAsync(request) : await _jobPositionManager.AddAsync(request);
            if (result.Succeeded)
            {
                // Route matching ignores case, so the lowercase create address and the edit
                // address with a capital P both reach this page.
                _navigationManager.NavigateTo("/jobpositions");
            }
            else
            {
                error = result.Title;
            }
        }
    }
}

/*
 * Loads and saves one mentor field. Every parameter set resets the form. On an edit route
 * OnParametersSetAsync also fetches the field and maps the response into the bound request.
 * SubmitForm then chooses EditAsync or AddAsync by whether the route had an Id. It sets requesting
 * for the duration of the call and records success or the server's message in requestStatus and
 * requestFailedError.
 */
using AutoMapper;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.Extensions.Localization;
using Presentation.Client.Infrastructure.Managers.MentorField;
using Presentation.Client.Infrastructure.Mappings;
using Shared.Requests.Exhibition.MentorField;
using Shared.Resources;
using Shared.Responses.Exhibition.MentorField;
using Shared.Wrapper;

namespace Presentation.Client.Pages.Admin.MentorField
{
    /// <summary>Creates or edits a mentor field (its Persian and English names).</summary>
    [Authorize]
    [Route("/mentorfield/create")]
    [Route("/mentorfield/edit/{Id:int}")]
    public partial class AddEdit
    {
        [Inject] private IMentorFieldManager _mentorFieldManager { get; set; }
        [Inject] private NavigationManager _navigationManager { get; set; }
        [Inject] private IStringLocalizer<DisplayNameResource> NameLoc { get; set; }
        [Inject] private IStringLocalizer<CMSResource> CMSLoc { get; set; }

        [Parameter] public int? Id { get; set; }

        /// <summary>
        /// The form's model, replaced with a new object on every load.
        /// </summary>
        private MentorFieldRequest request = new();
        private bool requesting;
        /// <summary>
        /// Starts at 0. It is 1 after a successful save and 2 after a failed fetch or save.
        /// </summary>
        private int requestStatus;
        private string requestFailedError;

        protected override async Task OnParametersSetAsync()
        {
            // Not guarded by address, so each parameter set throws away unsaved input.
            request = new();
            if (Id.HasValue)
            {
                var result = await _mentorFieldManager.GetByIdAsync(Id.Value);
                if (result.Succeeded)
                {
                    // Maps the response type into the request type the form edits. A mapper is
                    // built on each edit load.
                    var mapper = new MapperConfiguration(c => c.AddProfile<MentorFieldProfile>()).CreateMapper();
                    request = mapper.Map<MentorFieldResponse, MentorFieldRequest>(result.Data);
                }
                else
                {
                    // On a failed fetch the form stays blank and the server's title is kept for
                    // display.
                    requestStatus = 2;
                    requestFailedError = result.Title;
                }
            }
        }

        private async Task SubmitForm()
        {
            requesting = true;
            IResult<string> result;
            if (Id.HasValue)
            {
                // Taken from the route, so the field named in the address is the one edited.
                request.Id = Id.Value;
                result = await _mentorFieldManager.EditAsync(request);
            }
            else
            {
                result = await _mentorFieldManager.AddAsync(request);
            }
            // Reset once the call has returned, on success and failure alike.
            requesting = false;
            if (result.Succeeded)
            {
                requestStatus = 1;
                // Status 1 is set right before moving to the field list.
                _navigationManager.NavigateTo("/mentorfields");
            }
            else
            {
                requestStatus = 2;
                requestFailedError = result.Title;
            }
        }
    }
}

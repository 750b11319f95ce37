/*
 * Loads and saves one mentor. Every time parameters are set, OnParametersSetAsync resets the form
 * and loads the mentor fields for the field picker. On an edit route it also fetches the mentor
 * and maps it into the bound request. SubmitForm sends the request to EditAsync or AddAsync. It
 * sets requesting while the call runs and records the outcome in requestStatus and
 * requestFailedError.
 */
using AutoMapper;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.Extensions.Localization;
using Presentation.Client.Infrastructure.Managers.Mentor;
using Presentation.Client.Infrastructure.Managers.MentorField;
using Presentation.Client.Infrastructure.Mappings;
using Shared.Requests.Exhibition.Mentor;
using Shared.Resources;
using Shared.Responses.Exhibition.Mentor;
using Shared.Responses.Exhibition.MentorField;
using Shared.Wrapper;

namespace Presentation.Client.Pages.Admin.Mentor
{
    /// <summary>Creates or edits a mentor: names, mobile, meeting type and mentor field.</summary>
    [Authorize]
    [Route("/mentor/create")]
    [Route("/mentor/edit/{Id:int}")]
    public partial class AddEdit
    {
        [Inject] private IMentorManager _mentorManager { get; set; }
        [Inject] private IMentorFieldManager _mentorFieldManager { get; set; }
        [Inject] private NavigationManager _navigationManager { get; set; }
        [Inject] private IStringLocalizer<DisplayNameResource> NameLoc { get; set; }
        [Inject] private IStringLocalizer<CMSResource> CMSLoc { get; set; }

        [Parameter] public int? Id { get; set; }

        private MentorRequest request = new();
        /// <summary>
        /// Choices for the mentor field, filled on each load from page 1 with a page size of 100.
        /// </summary>
        private List<MentorFieldResponse> mentorFields = new();
        /// <summary>
        /// True only while SubmitForm is waiting on the manager.
        /// </summary>
        private bool requesting;
        /// <summary>
        /// Starts at 0. It becomes 1 after a successful save and 2 after a failed load or save.
        /// </summary>
        private int requestStatus;
        private string requestFailedError;

        protected override async Task OnParametersSetAsync()
        {
            // There is no address guard here, so every parameter set discards what was typed and
            // loads again.
            request = new();
            var fieldsResult = await _mentorFieldManager.GetAllAsync(1, 100);
            if (fieldsResult.Succeeded)
            {
                // If loading the fields fails, the previous list is kept and no message is set.
                mentorFields = fieldsResult.Data.Items;
            }
            if (Id.HasValue)
            {
                var result = await _mentorManager.GetByIdAsync(Id.Value);
                if (result.Succeeded)
                {
                    var mapper = new MapperConfiguration(c => c.AddProfile<MentorProfile>()).CreateMapper();
                    request = mapper.Map<MentorResponse, MentorRequest>(result.Data);
                }
                else
                {
                    // A failed fetch leaves an empty form with status 2 and the server's title.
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
                // The route Id, an int here, decides which mentor is edited, whatever the mapping
                // put in the request.
                request.Id = Id.Value;
                result = await _mentorManager.EditAsync(request);
            }
            else
            {
                result = await _mentorManager.AddAsync(request);
            }
            // Cleared as soon as the call returns, whichever way it went.
            requesting = false;
            if (result.Succeeded)
            {
                requestStatus = 1;
                // Status 1 is set just before leaving for the mentor list.
                _navigationManager.NavigateTo("/mentors");
            }
            else
            {
                requestStatus = 2;
                requestFailedError = result.Title;
            }
        }
    }
}

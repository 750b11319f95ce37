/*
 * Runs the dynamic form create/edit page. With an Id, OnParametersSetAsync loads the form without
 * its inputs and maps it through FormProfile into a FormRequest; SubmitForm edits or adds and
 * returns to /forms on success. requestStatus is 0 before an outcome, 1 after a save succeeds and
 * 2 after a load or save fails, with the server's Title in requestFailedError; requesting marks a
 * save in progress.
 */
using AutoMapper;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.Extensions.Localization;
using Presentation.Client.Infrastructure.Managers.Form;
using Presentation.Client.Infrastructure.Mappings;
using Shared.Requests.Exhibition.Form;
using Shared.Resources;
using Shared.Responses.Exhibition.Form;
using Shared.Wrapper;

namespace Presentation.Client.Pages.Admin.Form
{
    /// <summary>Creates or edits a dynamic form (its names and slug); its inputs are chosen on /form/inputs/{id}.</summary>
    [Authorize]
    [Route("/form/create")]
    [Route("/form/edit/{Id:int}")]
    public partial class AddEdit
    {
        [Inject] private IFormManager _formManager { get; set; }
        [Inject] private NavigationManager _navigationManager { get; set; }
        [Inject] private IStringLocalizer<DisplayNameResource> NameLoc { get; set; }
        [Inject] private IStringLocalizer<CMSResource> CMSLoc { get; set; }

        [Parameter] public int? Id { get; set; }

        private FormRequest request = new();
        private bool requesting;
        private int requestStatus;
        private string requestFailedError;

        protected override async Task OnParametersSetAsync()
        {
            // The request is reset on every parameter set, with no address check. Moving from edit
            // to create therefore shows an empty form, but typed values are also replaced whenever
            // parameters are set again.
            request = new();
            if (Id.HasValue)
            {
                var result = await _formManager.GetFormByIdAsync(Id.Value);
                if (result.Succeeded)
                {
                    var mapper = new MapperConfiguration(c => c.AddProfile<FormProfile>()).CreateMapper();
                    request = mapper.Map<FormWithOutInputsResponse, FormRequest>(result.Data);
                }
                else
                {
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
                // The request holds the id as a number, and the route's id is what the edit
                // targets.
                request.Id = Id.Value;
                result = await _formManager.EditFormAsync(request);
            }
            else
            {
                result = await _formManager.AddFormAsync(request);
            }
            requesting = false;
            if (result.Succeeded)
            {
                requestStatus = 1;
                _navigationManager.NavigateTo("/forms");
            }
            else
            {
                requestStatus = 2;
                requestFailedError = result.Title;
            }
        }
    }
}

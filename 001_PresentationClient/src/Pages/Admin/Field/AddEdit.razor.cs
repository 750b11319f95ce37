/*
 * Runs the booth field create/edit form. Each parameter set loads up to 100 booth types for the
 * type choice and, with an Id, the field itself, mapped through FieldProfile; SubmitForm edits or
 * adds and goes to /fields on success. requestStatus is 0 before any outcome, 1 after a successful
 * save and 2 after a failed load or save, with requestFailedError holding the server's Title.
 * requesting is true only while a save is awaited.
 */
using AutoMapper;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.Extensions.Localization;
using Presentation.Client.Infrastructure.Managers.Booth;
using Presentation.Client.Infrastructure.Managers.Field;
using Presentation.Client.Infrastructure.Mappings;
using Shared.Requests.Exhibition.Field;
using Shared.Resources;
using Shared.Responses.Exhibition.Booth;
using Shared.Responses.Exhibition.Field;
using Shared.Wrapper;

namespace Presentation.Client.Pages.Admin.Field
{
    /// <summary>Creates or edits a booth field: its booth type and Persian and English titles.</summary>
    [Authorize]
    [Route("/field/create")]
    [Route("/field/edit/{Id:int}")]
    public partial class AddEdit
    {
        [Inject] private IFieldManager _fieldManager { get; set; }
        [Inject] private IBoothManager _boothManager { get; set; }
        [Inject] private NavigationManager _navigationManager { get; set; }
        [Inject] private IStringLocalizer<DisplayNameResource> NameLoc { get; set; }
        [Inject] private IStringLocalizer<CMSResource> CMSLoc { get; set; }

        [Parameter] public int? Id { get; set; }

        private FieldRequest request = new();
        private List<BoothTypeResponse> boothTypes = new();
        private bool requesting;
        private int requestStatus;
        private string requestFailedError;

        protected override async Task OnParametersSetAsync()
        {
            // There is no address check here, so every parameter set starts from an empty request
            // and fetches again, replacing whatever was typed.
            request = new();
            // Only page 1 with size 100 is asked for, so any booth types past the hundredth are
            // not offered.
            var typesResult = await _boothManager.GetBoothTypesAsync(1, 100);
            if (typesResult.Succeeded)
            {
                boothTypes = typesResult.Data.Items;
            }
            if (Id.HasValue)
            {
                var result = await _fieldManager.GetByIdAsync(Id.Value);
                if (result.Succeeded)
                {
                    var mapper = new MapperConfiguration(c => c.AddProfile<FieldProfile>()).CreateMapper();
                    request = mapper.Map<FieldResponse, FieldRequest>(result.Data);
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
                // An edit sends the route's id in the request body.
                request.Id = Id.Value;
                result = await _fieldManager.EditAsync(request);
            }
            else
            {
                result = await _fieldManager.AddAsync(request);
            }
            // Cleared before the result is checked, so the form is usable again after both success
            // and failure.
            requesting = false;
            if (result.Succeeded)
            {
                requestStatus = 1;
                _navigationManager.NavigateTo("/fields");
            }
            else
            {
                requestStatus = 2;
                requestFailedError = result.Title;
            }
        }
    }
}

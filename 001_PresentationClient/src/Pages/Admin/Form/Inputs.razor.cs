/*
 * Sets which inputs a form uses. At start it loads the form with its current inputs, seeding
 * chosen with their ids, and then up to 1000 of all form inputs for the list. Toggle adds or
 * removes one id as a checkbox changes, and Save sends the whole chosen set as the form's input
 * ids, then goes to /forms on success.
 */
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.Extensions.Localization;
using Presentation.Client.Infrastructure.Managers.Form;
using Shared.Requests.Exhibition.Form;
using Shared.Resources;
using Shared.Responses.Exhibition.Form;

namespace Presentation.Client.Pages.Admin.Form
{
    /// <summary>Picks which of all the form inputs belong to form {Id}; the form's current inputs start ticked.</summary>
    [Authorize]
    [Route("/form/inputs/{Id:int}")]
    public partial class Inputs
    {
        [Inject] private IFormManager _formManager { get; set; }
        [Inject] private NavigationManager _navigationManager { get; set; }
        [Inject] private IStringLocalizer<DisplayNameResource> NameLoc { get; set; }
        [Inject] private IStringLocalizer<CMSResource> CMSLoc { get; set; }

        /// <summary>
        /// Not nullable, because the only route always carries an id.
        /// </summary>
        [Parameter] public int Id { get; set; }

        private FormResponse form;
        private List<FormInputResponse> inputs = new();
        /// <summary>
        /// A set, so ticking the same input twice stores it once, and unticking an id that is not
        /// there does nothing.
        /// </summary>
        private HashSet<int> chosen = new();
        private bool requesting;
        private int requestStatus;
        private string requestFailedError;

        /// <summary>
        /// Loading happens once per component instance, so a new Id given to the same instance does
        /// not reload.
        /// </summary>
        protected override async Task OnInitializedAsync()
        {
            var formResult = await _formManager.GetFormAndInputsByIdAsync(Id);
            if (formResult.Succeeded)
            {
                form = formResult.Data;
                // A form with no inputs list starts with nothing ticked.
                chosen = (form.Inputs ?? new()).Select(i => i.Id).ToHashSet();
            }
            // Page 1 with size 1000 and no search text; any inputs past the thousandth are not
            // listed.
            var inputsResult = await _formManager.GetFormInputsAsync(1, 1000, null);
            if (inputsResult.Succeeded)
            {
                inputs = inputsResult.Data.Items;
            }
        }

        private void Toggle(int inputId, bool isChosen)
        {
            if (isChosen)
            {
                chosen.Add(inputId);
            }
            else
            {
                chosen.Remove(inputId);
            }
        }

        private async Task Save()
        {
            requesting = true;
            var result = await _formManager.UpdateFormInputsAsync(Id, new UpdateFormInputsRequest { InputIds = chosen.ToList() });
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

/*
 * Shows the signed-in user's submissions for one competition or bootcamp through a paged list
 * component, and lets each one be edited or deleted. OnInitializedAsync loads countries, provinces
 * and the competition; GetData then uses the competition's two form ids to fetch each page of
 * submissions. EditItem loads one submission's inputs into request and sets editing, and SaveEdit
 * sends them back by that submission's id. DeleteItem stores the chosen id and opens a
 * confirmation whose answer arrives in ConfirmDelete. After a successful save or delete the list
 * component is asked to reload.
 */
using AutoMapper;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.Extensions.Localization;
using Microsoft.JSInterop;
using Presentation.Client.Components.CrudComponents;
using Presentation.Client.Helpers;
using Presentation.Client.Infrastructure.Managers.BootcampRegistration;
using Presentation.Client.Infrastructure.Managers.Booth;
using Presentation.Client.Infrastructure.Managers.Form;
using Presentation.Client.Infrastructure.Mappings;
using Presentation.Client.Shared;
using Shared.Requests.Exhibition.BootcampRegistration;
using Shared.Requests.Exhibition.Form;
using Shared.Resources;
using Shared.Responses.Exhibition.Common;
using Shared.Responses.Exhibition.Form;
using Shared.Wrapper;

namespace Presentation.Client.Pages.Form
{
    /// <summary>
    /// The signed-in user's own submissions for competition/bootcamp {Id} (its registration form
    /// and its members form), each of which can be edited in place or deleted.
    /// </summary>
    [Authorize]
    [Layout(typeof(MainLayoutWithOutMenu))]
    [Route("/registers/{Id:int}")]
    public partial class Registers
    {
        [Inject] private IFormManager _formManager { get; set; }
        [Inject] private IBootcampRegistrationManager _bootcampRegistrationManager { get; set; }
        [Inject] private IBoothManager _boothManager { get; set; }
        [Inject] private IStringLocalizer<DisplayNameResource> NameLoc { get; set; }
        [Inject] private IStringLocalizer<CMSResource> CMSLoc { get; set; }
        [Inject] private IJSRuntime JS { get; set; }

        [Parameter] public int Id { get; set; }

        private BootcampRegistrationResponse bootcamp;
        /// <summary>
        /// Confirmation dialog; DeleteItem opens it and its answer comes back through
        /// ConfirmDelete.
        /// </summary>
        private Confirm deleteConfirmation { get; set; }
        /// <summary>
        /// Reference to the list component, used to reload it after a save or a delete.
        /// </summary>
        private ListComponent<FormSubmittedResponse> listComponent;
        private FormSubmittedResponse item = new();
        private PaginatedList<FormSubmittedResponse> data = new();
        /// <summary>
        /// Submission id waiting for delete confirmation, set by DeleteItem and read by
        /// ConfirmDelete.
        /// </summary>
        private int selectedId;

        /// <summary>
        /// The submission being edited; null means no edit form is open.
        /// </summary>
        private GetSubmitFormResponse editing;
        private UserFormRequest request = new();
        private List<CountryResponse> countries = new();
        private List<ProvinceResponse> provinces = new();
        /// <summary>
        /// Defaults to "fa" until initialisation reads the CMS language; any other value selects
        /// the English fields.
        /// </summary>
        private string lan = "fa";
        private bool requesting;
        private int requestStatus;
        private string requestFailedError;
        private string loadFailedError;

        protected override async Task OnInitializedAsync()
        {
            lan = CMSLoc["Lan"];
            var countriesResult = await _boothManager.GetCountriesAsync();
            // A missing result falls back to an empty list so the select inputs still render.
            countries = countriesResult.Data ?? new();
            var provincesResult = await _boothManager.GetProvincesAsync();
            provinces = provincesResult.Data ?? new();

            // The list waits for the competition, whose form ids filter the submissions.
            var result = await _bootcampRegistrationManager.GetByIdAsync(Id);
            if (result.Succeeded)
            {
                bootcamp = result.Data;
            }
            else
            {
                // On failure bootcamp stays null and loadFailedError carries the reason to show.
                loadFailedError = result.Title;
            }
        }

        /// <summary>
        /// Called by the list component with its paging and sorting values; only curPage and
        /// pageSize are passed on, together with the registration and members form ids.
        /// </summary>
        private async Task GetData(string search, int curPage, int pageSize, string sortDir, string sortColumnName)
        {
            var result = await _formManager.GetUserSubmitFormsWithPaginationAsync(curPage, pageSize, bootcamp.RegistrationFormId, bootcamp.RegistrationMembersFormId);
            if (result.Succeeded)
            {
                data = result.Data;
                // data is set from a callback rather than from this component's own event, so a
                // re-render is requested explicitly.
                StateHasChanged();
            }
        }

        private async Task EditItem(int submitId)
        {
            // Clears the last save result so an earlier success or failure is not shown against
            // the newly opened submission.
            requestStatus = 0;
            var result = await _formManager.GetFormAndInputsBySubmitIdAsync(submitId);
            if (!result.Succeeded)
            {
                // On failure the error is shown in a popup and any edit already open stays as it
                // was.
                await JS.SwalError(lan, result.Title);
                return;
            }
            editing = result.Data;
            var mapper = new MapperConfiguration(c => c.AddProfile<FormProfile>()).CreateMapper();
            // Only the inputs are mapped, from the submission's inputs; a submission without
            // inputs gives an empty list.
            request = new UserFormRequest { Inputs = mapper.Map<List<FormInputResponse>, List<UserFormInputRequest>>(editing.Inputs ?? new()) };
            // Unlike a new form, Value is not replaced with a language default here, so whatever
            // the mapping put in it stays.
            foreach (var input in request.Inputs)
            {
                input.Name = lan == "fa" ? input.Name_Fa : input.Name_En;
                input.PossibleValues = lan == "fa" ? input.PossibleValuesFa : input.PossibleValuesEn;
                input.Language = lan;
            }
        }

        private async Task SaveEdit()
        {
            requesting = true;
            // Blank or whitespace values are dropped before sending, as when filling a new form.
            var items = request.Inputs
                .Where(i => !string.IsNullOrWhiteSpace(i.Value))
                .Select(i => new DynamicFormInputRequest { Id = i.Id, Value = i.Value })
                .ToList();
            // Saved by the submission id held in editing, not by selectedId.
            var result = await _formManager.EditFormBySubmitIdAsync(items, editing.Id);
            requesting = false;
            if (result.Succeeded)
            {
                requestStatus = 1;
                // Closes the edit form on success; on failure it stays open with the inputs kept
                // and the error recorded.
                editing = null;
                await JS.SwalSuccess(lan, lan == "fa" ? "اطلاعات با موفقیت ثبت شد . با تشکر" : "Your information has been successfully submitted");
                await listComponent.RefreshData();
            }
            else
            {
                requestStatus = 2;
                requestFailedError = result.Title;
            }
        }

        /// <summary>
        /// The id is stored first because the confirmation only answers yes or no.
        /// </summary>
        protected void DeleteItem(int submitId)
        {
            selectedId = submitId;
            deleteConfirmation.Show();
        }

        protected async Task ConfirmDelete(bool deleteConfirmed)
        {
            // Only a confirmed delete that succeeds changes the page.
            if (deleteConfirmed)
            {
                var result = await _formManager.DeleteSubmittedFormAsync(selectedId);
                if (result.Succeeded)
                {
                    // If the deleted submission is the one open for editing, the edit form is
                    // closed so it cannot be saved against a removed submission.
                    if (editing?.Id == selectedId)
                    {
                        editing = null;
                    }
                    await listComponent.RefreshData();
                }
            }
        }
    }
}

/*
 * Lists the form input definitions. The pager calls GetData with page, size and search text, and
 * the result is stored in data and redrawn. Deletion goes through the Confirm dialog: DeleteItem
 * keeps the id, and ConfirmDelete deletes it and reloads the list on success.
 */
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.Extensions.Localization;
using Presentation.Client.Components.CrudComponents;
using Presentation.Client.Infrastructure.Managers.Form;
using Shared.Resources;
using Shared.Responses.Exhibition.Form;
using Shared.Wrapper;

namespace Presentation.Client.Pages.Admin.FormInput
{
    /// <summary>Lists the form input definitions (searched by name), with edit links and delete.</summary>
    [Authorize]
    [Route("/forminputs")]
    public partial class Index
    {
        [Inject] private IFormManager _formManager { get; set; }
        [Inject] private IStringLocalizer<DisplayNameResource> NameLoc { get; set; }
        [Inject] private IStringLocalizer<CMSResource> CMSLoc { get; set; }

        private Confirm deleteConfirmation { get; set; }
        private ListComponent<FormInputResponse> listComponent;
        private int selectedId;
        private FormInputResponse item = new();
        private PaginatedList<FormInputResponse> data = new();

        private async Task GetData(string search, int curPage, int pageSize, string sortDir, string sortColumnName)
        {
            var result = await _formManager.GetFormInputsAsync(curPage, pageSize, search);
            if (result.Succeeded)
            {
                data = result.Data;
                // Needed because the call comes from the child pager, not from an event on this
                // page.
                StateHasChanged();
            }
        }

        protected void DeleteItem(int id)
        {
            // Kept here because the dialog's answer carries only yes or no, not the id.
            selectedId = id;
            deleteConfirmation.Show();
        }

        protected async Task ConfirmDelete(bool deleteConfirmed)
        {
            if (deleteConfirmed)
            {
                var result = await _formManager.DeleteFormInputAsync(selectedId);
                // A failed delete leaves the list as it is and shows no message.
                if (result.Succeeded)
                {
                    await listComponent.RefreshData();
                }
            }
        }
    }
}

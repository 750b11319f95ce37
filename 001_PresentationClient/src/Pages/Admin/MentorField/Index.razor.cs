/*
 * Shows mentor fields page by page and deletes one after confirmation. ListComponent calls GetData
 * for each page it needs, and the page stores the result and re-renders so the table gets it.
 * DeleteItem keeps the chosen id and opens the dialog. ConfirmDelete, on a yes, deletes that id
 * and reloads the list.
 */
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.Extensions.Localization;
using Presentation.Client.Components.CrudComponents;
using Presentation.Client.Infrastructure.Managers.MentorField;
using Shared.Resources;
using Shared.Responses.Exhibition.MentorField;
using Shared.Wrapper;

namespace Presentation.Client.Pages.Admin.MentorField
{
    /// <summary>Lists the mentor fields, with edit links and delete.</summary>
    [Authorize]
    [Route("/mentorfields")]
    public partial class Index
    {
        [Inject] private IMentorFieldManager _mentorFieldManager { get; set; }
        [Inject] private IStringLocalizer<DisplayNameResource> NameLoc { get; set; }
        [Inject] private IStringLocalizer<CMSResource> CMSLoc { get; set; }

        private Confirm deleteConfirmation { get; set; }
        private ListComponent<MentorFieldResponse> listComponent;
        /// <summary>
        /// Bridges DeleteItem and ConfirmDelete, since the dialog's callback carries only a bool.
        /// </summary>
        private int selectedId;
        private MentorFieldResponse item = new();
        private PaginatedList<MentorFieldResponse> data = new();

        /// <summary>
        /// Only the page number and page size are sent. A failed call keeps the page already shown.
        /// </summary>
        private async Task GetData(string search, int curPage, int pageSize, string sortDir, string sortColumnName)
        {
            var result = await _mentorFieldManager.GetAllAsync(curPage, pageSize);
            if (result.Succeeded)
            {
                data = result.Data;
                // Needed so the newly fetched page flows down to ListComponent.
                StateHasChanged();
            }
        }

        protected void DeleteItem(int id)
        {
            // Recorded before the dialog opens, because the answer arrives later in a separate
            // call.
            selectedId = id;
            deleteConfirmation.Show();
        }

        protected async Task ConfirmDelete(bool deleteConfirmed)
        {
            if (deleteConfirmed)
            {
                var result = await _mentorFieldManager.DeleteAsync(selectedId);
                if (result.Succeeded)
                {
                    // A reload follows only a successful delete. A failure leaves the table
                    // untouched and shows nothing.
                    await listComponent.RefreshData();
                }
            }
        }
    }
}

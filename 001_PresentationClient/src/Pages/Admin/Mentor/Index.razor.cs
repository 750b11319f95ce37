/*
 * Shows mentors a page at a time and deletes one after confirmation. ListComponent requests pages
 * through GetData, and each result is stored and re-rendered into the table. DeleteItem stores the
 * chosen id and opens the dialog. ConfirmDelete deletes on a yes, then either reloads the list or
 * pops up the server's error through the JavaScript helper.
 */
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.Extensions.Localization;
using Microsoft.JSInterop;
using Presentation.Client.Components.CrudComponents;
using Presentation.Client.Helpers;
using Presentation.Client.Infrastructure.Managers.Mentor;
using Shared.Resources;
using Shared.Responses.Exhibition.Mentor;
using Shared.Wrapper;

namespace Presentation.Client.Pages.Admin.Mentor
{
    /// <summary>Lists the mentors, with edit links and delete.</summary>
    [Authorize]
    [Route("/mentors")]
    public partial class Index
    {
        [Inject] private IMentorManager _mentorManager { get; set; }
        [Inject] private IStringLocalizer<DisplayNameResource> NameLoc { get; set; }
        [Inject] private IStringLocalizer<CMSResource> CMSLoc { get; set; }
        /// <summary>
        /// Used here only to show a failed delete.
        /// </summary>
        [Inject] private IJSRuntime JS { get; set; }

        private Confirm deleteConfirmation { get; set; }
        private ListComponent<MentorResponse> listComponent;
        /// <summary>
        /// Holds the mentor picked in DeleteItem until ConfirmDelete receives the user's answer.
        /// </summary>
        private int selectedId;
        private MentorResponse item = new();
        private PaginatedList<MentorResponse> data = new();

        /// <summary>
        /// Only curPage and pageSize go to the manager. A failed call keeps the current page.
        /// </summary>
        private async Task GetData(string search, int curPage, int pageSize, string sortDir, string sortColumnName)
        {
            var result = await _mentorManager.GetAllAsync(curPage, pageSize);
            if (result.Succeeded)
            {
                data = result.Data;
                // ListComponent invoked this, so the page re-renders to hand it the new data.
                StateHasChanged();
            }
        }

        protected void DeleteItem(int id)
        {
            selectedId = id;
            // The id must be stored before the dialog opens, since ConfirmDelete gets only a bool.
            deleteConfirmation.Show();
        }

        protected async Task ConfirmDelete(bool deleteConfirmed)
        {
            if (deleteConfirmed)
            {
                var result = await _mentorManager.DeleteAsync(selectedId);
                if (result.Succeeded)
                {
                    await listComponent.RefreshData();
                }
                else
                {
                    // A failed delete leaves the list unchanged and shows a popup with a localized
                    // string and the server's title.
                    await JS.SwalError(CMSLoc["Lan"], result.Title);
                }
            }
        }
    }
}

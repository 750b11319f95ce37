/*
 * Feeds a paged meeting-hall table and runs deletes behind a confirmation. ListComponent calls
 * GetData with the page it wants. The page stores the result in data and re-renders, so the table
 * receives it. DeleteItem remembers the row's id and opens the dialog. ConfirmDelete gets the
 * user's answer, deletes that id and asks the list to reload.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.Extensions.Localization;
using Presentation.Client.Components.CrudComponents;
using Presentation.Client.Infrastructure.Managers.MeetingHall;
using Shared.Resources;
using Shared.Responses.Exhibition.MeetingHall;
using Shared.Wrapper;

namespace Presentation.Client.Pages.Admin.MeetingHall
{
    /// <summary>Pages through the meeting halls, with links to each hall's rooms, its edit page and a confirmed delete.</summary>
    [Route("/meetinghalls")]
    public partial class Index
    {
        [Inject] private IMeetingHallManager _meetingHallManager { get; set; }
        [Inject] private IStringLocalizer<DisplayNameResource> NameLoc { get; set; }
        [Inject] private IStringLocalizer<CMSResource> CMSLoc { get; set; }

        private Confirm deleteConfirmation;
        private ListComponent<MeetingHallResponse> listComponent;
        private MeetingHallResponse item = new();
        private PaginatedList<MeetingHallResponse> data = new();
        /// <summary>
        /// Carries the row chosen in DeleteItem over to ConfirmDelete, which receives only the
        /// user's yes or no.
        /// </summary>
        private int selectedId;

        /// <summary>
        /// Only the page number and page size reach the manager. A failed call leaves the previous
        /// page in data.
        /// </summary>
        private async Task GetData(string search, int curPage, int pageSize, string sortDir, string sortColumnName)
        {
            var result = await _meetingHallManager.GetAllAsync(curPage, pageSize);
            if (result.Succeeded)
            {
                data = result.Data;
                // The call comes from the child list, so this page must re-render to pass the new
                // data back down to it.
                StateHasChanged();
            }
        }

        private void DeleteItem(int id)
        {
            selectedId = id;
            deleteConfirmation.Show();
        }

        private async Task ConfirmDelete(bool deleteConfirmed)
        {
            if (deleteConfirmed)
            {
                var result = await _meetingHallManager.DeleteAsync(selectedId);
                if (result.Succeeded)
                {
                    // Reloading after a successful delete drops the removed row and refreshes the
                    // paging figures. A failed delete leaves the table as it was.
                    await listComponent.RefreshData();
                }
            }
        }
    }
}

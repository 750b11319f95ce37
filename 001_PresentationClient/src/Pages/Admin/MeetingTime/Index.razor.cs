/*
 * Feeds a paged table of meeting time slots and deletes a slot once the user confirms.
 * ListComponent asks for a page through GetData, and the result is stored in data and pushed down
 * by a re-render. DeleteItem records which slot was picked and shows the dialog. ConfirmDelete
 * runs with the answer and, after a successful delete, has the list fetch itself again.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.Extensions.Localization;
using Presentation.Client.Components.CrudComponents;
using Presentation.Client.Infrastructure.Managers.MeetingTime;
using Shared.Resources;
using Shared.Responses.Exhibition.MeetingTime;
using Shared.Wrapper;

namespace Presentation.Client.Pages.Admin.MeetingTime
{
    /// <summary>Pages through the meeting time slots, with links to each slot's edit page and a confirmed delete.</summary>
    [Route("/meetingtimes")]
    public partial class Index
    {
        [Inject] private IMeetingTimeManager _meetingTimeManager { get; set; }
        [Inject] private IStringLocalizer<DisplayNameResource> NameLoc { get; set; }
        [Inject] private IStringLocalizer<CMSResource> CMSLoc { get; set; }

        private Confirm deleteConfirmation;
        private ListComponent<MeetingTimeResponse> listComponent;
        private MeetingTimeResponse item = new();
        private PaginatedList<MeetingTimeResponse> data = new();
        /// <summary>
        /// Set by DeleteItem and read by ConfirmDelete, because the dialog only reports whether the
        /// user agreed.
        /// </summary>
        private int selectedId;

        /// <summary>
        /// The parameters match ListComponent's GetData callback, but only curPage and pageSize are
        /// passed on. If the call fails, data keeps the page shown before.
        /// </summary>
        private async Task GetData(string search, int curPage, int pageSize, string sortDir, string sortColumnName)
        {
            var result = await _meetingTimeManager.GetAllAsync(curPage, pageSize);
            if (result.Succeeded)
            {
                data = result.Data;
                // Re-renders this page so the new page of slots reaches ListComponent.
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
                var result = await _meetingTimeManager.DeleteAsync(selectedId);
                if (result.Succeeded)
                {
                    // The list is reloaded only when the delete succeeded, so a refused delete
                    // changes nothing on screen.
                    await listComponent.RefreshData();
                }
            }
        }
    }
}

/*
 * Lists the booth fields. Booth types are loaded once at start (page 1, size 100), and the list's
 * pager calls GetData, which fetches a page by search text and stores it in data. Deleting takes
 * two steps: DeleteItem keeps the id and opens the Confirm dialog, whose answer arrives at
 * ConfirmDelete; a confirmed, successful delete asks listComponent to refresh.
 */
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.Extensions.Localization;
using Presentation.Client.Components.CrudComponents;
using Presentation.Client.Infrastructure.Managers.Booth;
using Presentation.Client.Infrastructure.Managers.Field;
using Shared.Resources;
using Shared.Responses.Exhibition.Booth;
using Shared.Responses.Exhibition.Field;
using Shared.Wrapper;

namespace Presentation.Client.Pages.Admin.Field
{
    /// <summary>Lists the booth fields (searched by name) with their booth type, with edit links and delete.</summary>
    [Authorize]
    [Route("/fields")]
    public partial class Index
    {
        [Inject] private IFieldManager _fieldManager { get; set; }
        [Inject] private IBoothManager _boothManager { get; set; }
        [Inject] private IStringLocalizer<DisplayNameResource> NameLoc { get; set; }
        [Inject] private IStringLocalizer<CMSResource> CMSLoc { get; set; }

        private Confirm deleteConfirmation { get; set; }
        private ListComponent<FieldResponse> listComponent;
        private int selectedId;
        private FieldResponse item = new();
        private PaginatedList<FieldResponse> data = new();
        private List<BoothTypeResponse> boothTypes = new();

        protected override async Task OnInitializedAsync()
        {
            var typesResult = await _boothManager.GetBoothTypesAsync(1, 100);
            if (typesResult.Succeeded)
            {
                boothTypes = typesResult.Data.Items;
            }
        }

        private async Task GetData(string search, int curPage, int pageSize, string sortDir, string sortColumnName)
        {
            var result = await _fieldManager.GetAllAsync(curPage, pageSize, search);
            if (result.Succeeded)
            {
                // On failure the page shown before stays on screen.
                data = result.Data;
                // The call comes from the child pager, not from an event on this page, so the
                // redraw has to be requested to show the new rows.
                StateHasChanged();
            }
        }

        protected void DeleteItem(int id)
        {
            selectedId = id;
            deleteConfirmation.Show();
        }

        protected async Task ConfirmDelete(bool deleteConfirmed)
        {
            if (deleteConfirmed)
            {
                // selectedId is the id stored by the most recent DeleteItem call.
                var result = await _fieldManager.DeleteAsync(selectedId);
                if (result.Succeeded)
                {
                    await listComponent.RefreshData();
                }
            }
        }
    }
}

/*
 * Backs an authorized admin page at /forms that lists forms a page at a time and deletes them
 * after confirmation. Pages are fetched through the injected form manager into a paginated list. A
 * delete first records the chosen id and opens the confirmation dialog, and the dialog's answer
 * then drives the delete call and a list refresh.
 */
using Presentation.Client.Components.CrudComponents;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.Extensions.Localization;
using Shared.Responses.Exhibition.Form;
using Shared.Resources;
using Shared.Wrapper;
using System.Linq.Expressions;
using Microsoft.JSInterop;
using Presentation.Client.Infrastructure.Managers.Form;

namespace Presentation.Client.Pages.Admin.Form
{
    [Authorize]
    [Route("/forms")]
    public partial class Index
    {


        PaginatedList<FormWithOutInputsResponse> data = new PaginatedList<FormWithOutInputsResponse>();
        FormWithOutInputsResponse item = new FormWithOutInputsResponse();
       
        

        private Confirm deleteConfirmation { get; set; }
        private int selectedId { get; set; }

        [Inject] private IFormManager _formManager { get; set; }
        [Inject] private IStringLocalizer<CMSResource> CMSLoc { get; set; }
        [Inject] private IStringLocalizer<DisplayNameResource> NameLoc { get; set; }


        /// <summary>
        /// Only a successful response replaces the current page; on failure the previously shown
        /// data stays.
        /// </summary>
        private async Task GetData(string search, int curPage, int pageSize, string sortDir,
            string sortColumnName)
        {
            var response = await _formManager.GetFormsAsync(curPage, pageSize);
            if (response.Succeeded)
            {
                data = response.Data;
                StateHasChanged();
            }
        }

        private ListComponent<FormWithOutInputsResponse> listComponent;

        /// <summary>
        /// Stores the id before showing the dialog because the confirmation callback receives only
        /// a yes/no answer and reads selectedId afterwards.
        /// </summary>
        protected void DeleteItem(int Id)
        {
            selectedId = Id;
            deleteConfirmation.Show();
        }

        protected async Task ConfirmDelete(bool deleteConfirmed)
        {
            if (deleteConfirmed)
            {
                var response = await _formManager.DeleteFormAsync(selectedId);

                if (response.Succeeded)
                {
                    // Reloads the list only after a successful delete; a declined or failed delete
                    // leaves the list as it is.
                    await listComponent.RefreshData();
                }
            }
        }





    }
}

using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.Extensions.Localization;
using Shared.Resources;
using Shared.Wrapper;

namespace Presentation.Client.Components.CrudComponents
{
    /// <summary>
    /// Pages through a list: asks the page for the first page on start, then for the page, search
    /// text and sort order the user picks. The page keeps the rows and passes them back as Data.
    /// </summary>
    public partial class PaginationComponent<T>
    {
        [Inject] protected IStringLocalizer<CMSResource> CMSLoc { get; set; }

        /// <summary>Only names the row type.</summary>
        [Parameter] public T Item { get; set; }
        [Parameter] public PaginatedList<T> Data { get; set; }

        /// <summary>Loads a page: search text, page number (from 1), page size, sort direction, sort column.</summary>
        [Parameter] public Func<string, int, int, string, string, Task> GetData { get; set; }
        [Parameter] public bool ShowSearch { get; set; } = true;
        [Parameter] public RenderFragment ChildContent { get; set; }

        protected string search;
        protected int curPage = 1;
        protected int pageSize = 10;
        protected string sortDir = "asc";
        protected string sortColumnName;

        protected override async Task OnInitializedAsync() => await RefreshData();

        public async Task RefreshData()
        {
            if (GetData != null)
            {
                await GetData(search, curPage, pageSize, sortDir, sortColumnName);
            }
        }

        protected async Task GoToPage(int page)
        {
            curPage = page;
            await RefreshData();
        }

        protected async Task SearchAsync()
        {
            curPage = 1;
            await RefreshData();
        }

        protected async Task SearchOnEnter(KeyboardEventArgs e)
        {
            if (e.Key == "Enter")
            {
                await SearchAsync();
            }
        }

        /// <summary>Sorts by the column, or turns the order round when it is already sorted by it.</summary>
        public async Task SortTable(string column)
        {
            sortDir = column == sortColumnName && sortDir == "asc" ? "desc" : "asc";
            sortColumnName = column;
            await RefreshData();
        }

        public string SetSortIcon(string column)
            => column != sortColumnName ? "fa fa-sort" : sortDir == "asc" ? "fa fa-sort-up" : "fa fa-sort-down";
    }
}

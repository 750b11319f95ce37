using Microsoft.AspNetCore.Components;
using Microsoft.Extensions.Localization;
using Shared.Resources;

namespace Presentation.Client.Components.CrudComponents
{
    /// <summary>
    /// A paged table: the page gives the header row, the rows and any filters; the search box and
    /// the pager ask the page to load again.
    /// </summary>
    public partial class ListComponent<T>
    {
        [Inject] private IStringLocalizer<DisplayNameResource> NameLoc { get; set; }
        [Inject] private NavigationManager NavigationManager { get; set; }

        [Parameter] public RenderFragment TableHeader { get; set; }
        [Parameter] public RenderFragment RowTemplate { get; set; }
        [Parameter] public RenderFragment FilterContent { get; set; }
        [Parameter] public bool ShowCreate { get; set; } = true;

        /// <summary>The create page beside the list: "/faqs" gives "/faq/create", "/newses" gives "/news/create".</summary>
        private string CreateLink
        {
            get
            {
                var path = "/" + NavigationManager.ToBaseRelativePath(NavigationManager.Uri).Split('?', '#')[0].Split('/')[0];
                path = path.EndsWith("ses") ? path[..^2] : path.TrimEnd('s');
                return path + "/create";
            }
        }
    }
}

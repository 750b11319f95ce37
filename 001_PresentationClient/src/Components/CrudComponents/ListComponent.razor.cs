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

        /// <summary>The app's page addresses, to offer a create link only where a page answers it.</summary>
        private static readonly string[] Templates = typeof(ListComponent<>).Assembly.GetTypes()
            .SelectMany(t => t.GetCustomAttributes(typeof(RouteAttribute), false).Cast<RouteAttribute>())
            .Select(r => r.Template.TrimEnd('/').ToLowerInvariant()).ToArray();

        /// <summary>
        /// The create page beside the list: "/faqs" gives "/faq/create", "/newses" gives "/news/create";
        /// null where the app has no such page or the path starts with no list ("/mentor/registers").
        /// </summary>
        private string CreateLink
        {
            get
            {
                var segments = NavigationManager.ToBaseRelativePath(NavigationManager.Uri).Split('?', '#')[0].Split('/', StringSplitOptions.RemoveEmptyEntries);
                if (segments.Length == 0 || !segments[0].EndsWith('s'))
                {
                    return null;
                }
                var link = "/" + (segments[0].EndsWith("ses") ? segments[0][..^2] : segments[0].TrimEnd('s')) + "/create";
                return Templates.Contains(link.ToLowerInvariant()) ? link : null;
            }
        }
    }
}

using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.Extensions.Localization;
using Presentation.Client.Shared;
using Shared.Resources;

namespace Presentation.Client.Pages.Visitor
{
    /// <summary>The visitor's start page: links to own tickets, favourite booths, meetings, similar booths and profile.</summary>
    [Authorize]
    [Layout(typeof(AuthLayout))]
    [Route("/visitor/panel")]
    public partial class Panel
    {
        [Inject] private IStringLocalizer<MenuResource> MenuLoc { get; set; }
        [Inject] private IStringLocalizer<DisplayNameResource> NameLoc { get; set; }
    }
}

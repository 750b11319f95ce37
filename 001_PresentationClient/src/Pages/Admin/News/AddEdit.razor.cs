/*
 * Loads and saves one news item. When the address changes, OnParametersSetAsync resets the form
 * and, for an edit route, fetches the item and maps it into the request the form binds to.
 * SubmitAsync sends that request to EditAsync or AddAsync according to the route Id. It returns to
 * the news list on success and otherwise keeps the server's message in error.
 */
using AutoMapper;
using Microsoft.AspNetCore.Components;
using Microsoft.Extensions.Localization;
using Presentation.Client.Infrastructure.Managers.News;
using Presentation.Client.Infrastructure.Mappings;
using Shared.Requests.Exhibition.News;
using Shared.Resources;
using Shared.Responses.Exhibition.News;

namespace Presentation.Client.Pages.Admin.News
{
    /// <summary>Creates a news item, or edits the one the route names; back to /newses on success.</summary>
    [Route("/news/create")]
    [Route("/news/edit/{Id:int}")]
    public partial class AddEdit
    {
        [Inject] private INewsManager _newsManager { get; set; }
        [Inject] private NavigationManager _navigationManager { get; set; }
        [Inject] private IStringLocalizer<DisplayNameResource> NameLoc { get; set; }
        [Inject] private IStringLocalizer<CMSResource> CMSLoc { get; set; }

        [Parameter] public int? Id { get; set; }

        private NewsRequest request = new();
        private string error;
        /// <summary>
        /// The address last loaded. Because it starts null, the first parameter set always loads.
        /// </summary>
        private string loadedUri;

        protected override async Task OnParametersSetAsync()
        {
            // Parameters are set again on re-renders; the form is reset only when the address changes.
            if (loadedUri == _navigationManager.Uri)
            {
                return;
            }
            loadedUri = _navigationManager.Uri;
            request = new();
            // Drops any message from the previous address.
            error = null;
            if (Id.HasValue)
            {
                var result = await _newsManager.GetByIdAsync(Id.Value);
                if (result.Succeeded)
                {
                    // The news response is mapped into the request type through its profile, with
                    // a new mapper on each edit load.
                    var mapper = new MapperConfiguration(c => c.AddProfile<NewsProfile>()).CreateMapper();
                    request = mapper.Map<NewsResponse, NewsRequest>(result.Data);
                }
                else
                {
                    // If the fetch fails, the form stays empty and shows the server's title.
                    error = result.Title;
                }
            }
        }

        private async Task SubmitAsync()
        {
            if (Id.HasValue)
            {
                // The route value decides which item is edited. It is an int here.
                request.Id = Id.Value;
            }
            var result = Id.HasValue ? await _newsManager.EditAsync(request) : await _newsManager.AddAsync(request);
            if (result.Succeeded)
            {
                // Only a successful save leaves the page.
                _navigationManager.NavigateTo("/newses");
            }
            else
            {
                // On failure the typed values stay, so the user can fix them and submit again.
                error = result.Title;
            }
        }
    }
}

/*
 * Runs the FAQ create/edit form. OnParametersSetAsync builds a fresh FaqRequest and, when the
 * route has an Id, fills it from the server through FaqProfile; SubmitAsync uses the same Id to
 * choose between edit and add. A failed load or save keeps the user on the page with the server's
 * Title in error, and the loadedUri guard stops re-applied parameters from wiping typed input.
 */
using AutoMapper;
using Microsoft.AspNetCore.Components;
using Microsoft.Extensions.Localization;
using Presentation.Client.Infrastructure.Managers.Faq;
using Presentation.Client.Infrastructure.Mappings;
using Shared.Requests.Exhibition.Faq;
using Shared.Resources;
using Shared.Responses.Exhibition.Faq;

namespace Presentation.Client.Pages.Admin.Faq
{
    /// <summary>Creates a FAQ, or edits the one the route names; back to /faqs on success.</summary>
    [Route("/faq/create")]
    [Route("/faq/edit/{Id:int}")]
    public partial class AddEdit
    {
        [Inject] private IFaqManager _faqManager { get; set; }
        [Inject] private NavigationManager _navigationManager { get; set; }
        [Inject] private IStringLocalizer<DisplayNameResource> NameLoc { get; set; }
        [Inject] private IStringLocalizer<CMSResource> CMSLoc { get; set; }

        [Parameter] public int? Id { get; set; }

        private FaqRequest request = new();
        private string error;
        private string loadedUri;

        protected override async Task OnParametersSetAsync()
        {
            // Parameters are set again on re-renders; the form is reset only when the address changes.
            if (loadedUri == _navigationManager.Uri)
            {
                return;
            }
            loadedUri = _navigationManager.Uri;
            // Going from an edit address to the create address reuses this component, so a fresh
            // request keeps the old item's values off the create form.
            request = new();
            error = null;
            if (Id.HasValue)
            {
                var result = await _faqManager.GetByIdAsync(Id.Value);
                if (result.Succeeded)
                {
                    var mapper = new MapperConfiguration(c => c.AddProfile<FaqProfile>()).CreateMapper();
                    request = mapper.Map<FaqResponse, FaqRequest>(result.Data);
                }
                else
                {
                    error = result.Title;
                }
            }
        }

        private async Task SubmitAsync()
        {
            if (Id.HasValue)
            {
                // The request holds its id as text, so the route's number is converted; on create
                // the id stays unset.
                request.Id = Id.Value.ToString();
            }
            var result = Id.HasValue ? await _faqManager.EditAsync(request) : await _faqManager.AddAsync(request);
            if (result.Succeeded)
            {
                _navigationManager.NavigateTo("/faqs");
            }
            else
            {
                error = result.Title;
            }
        }
    }
}

/*
 * Loads an existing ticket group into an editable request when the route has an id, or starts an
 * empty one, and sends it through the ticket group manager as an edit or an add.
 * OnParametersSetAsync prepares request and error once per address, and SubmitAsync sends that
 * request. Success navigates to the ticket group list; failure leaves the page with the result
 * title in error.
 */
using AutoMapper;
using Microsoft.AspNetCore.Components;
using Microsoft.Extensions.Localization;
using Presentation.Client.Infrastructure.Managers.Form;
using Presentation.Client.Infrastructure.Mappings;
using Shared.Requests.Exhibition.TicketGroup;
using Shared.Resources;
using Shared.Responses.Exhibition.TicketGroup;

namespace Presentation.Client.Pages.Admin.TicketGroup
{
    /// <summary>Creates a ticket group, or edits the one the route names; back to /ticketGroups on success.</summary>
    [Route("/ticketGroup/create")]
    [Route("/ticketGroup/edit/{Id:int}")]
    public partial class AddEdit
    {
        [Inject] private ITicketGroupManager _ticketGroupManager { get; set; }
        [Inject] private NavigationManager _navigationManager { get; set; }
        [Inject] private IStringLocalizer<DisplayNameResource> NameLoc { get; set; }
        [Inject] private IStringLocalizer<CMSResource> CMSLoc { get; set; }

        [Parameter] public int? Id { get; set; }

        private TicketGroupRequest request = new();
        private string error;
        private string loadedUri;

        protected override async Task OnParametersSetAsync()
        {
            // Parameters are set again on re-renders; the form is reset only when the address changes.
            if (loadedUri == _navigationManager.Uri)
            {
                return;
            }
            // Stored before awaiting, so a parameter pass that arrives while loading hits the
            // early return and does not load again.
            loadedUri = _navigationManager.Uri;
            request = new();
            error = null;
            if (Id.HasValue)
            {
                var result = await _ticketGroupManager.GetByIdAsync(Id.Value);
                if (result.Succeeded)
                {
                    // TicketGroupProfile maps the response onto the request type the form edits;
                    // on a failed fetch request stays empty and only error is set.
                    var mapper = new MapperConfiguration(c => c.AddProfile<TicketGroupProfile>()).CreateMapper();
                    request = mapper.Map<TicketGroupResponse, TicketGroupRequest>(result.Data);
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
                // The request holds its id as text, so the route number is converted, e.g.
                // /ticketGroup/edit/12 sets Id to "12"; the address always decides which group is
                // saved.
                request.Id = Id.Value.ToString();
            }
            var result = Id.HasValue ? await _ticketGroupManager.EditAsync(request) : await _ticketGroupManager.AddAsync(request);
            if (result.Succeeded)
            {
                _navigationManager.NavigateTo("/ticketGroups");
            }
            else
            {
                // The form keeps its values on failure so the user can correct them and submit
                // again.
                error = result.Title;
            }
        }
    }
}

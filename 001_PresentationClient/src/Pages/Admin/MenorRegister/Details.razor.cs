using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.Extensions.Localization;
using Presentation.Client.Infrastructure.Managers.Mentor;
using Shared.Resources;
using Shared.Responses.Exhibition.Mentor;

namespace Presentation.Client.Pages.Admin.MenorRegister
{
    /// <summary>Shows one mentorship request: the user, the mentor and what the user wrote about the business.</summary>
    [Authorize]
    [Route("/mentor/register/{UserId:int}/{MentorId:int}")]
    public partial class Details
    {
        [Inject] private IMentorManager _mentorManager { get; set; }
        [Inject] private IStringLocalizer<DisplayNameResource> NameLoc { get; set; }
        [Inject] private IStringLocalizer<CMSResource> CMSLoc { get; set; }

        [Parameter] public int UserId { get; set; }
        [Parameter] public int MentorId { get; set; }

        private RegisterMentorResponse register;
        private string error;

        protected override async Task OnInitializedAsync()
        {
            var result = await _mentorManager.GetMentorRegisterByIdAsync(UserId, MentorId);
            if (result.Succeeded)
            {
                register = result.Data;
            }
            else
            {
                error = result.Title;
            }
        }
    }
}

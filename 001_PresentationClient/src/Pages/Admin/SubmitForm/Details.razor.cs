/*
 * Fetches one submitted form by form id and submission id when the page is first initialised, and
 * keeps either the submission for display or the failure title in error.
 */
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.Extensions.Localization;
using Presentation.Client.Infrastructure.Managers.Form;
using Shared.Resources;
using Shared.Responses.Exhibition.Form;

namespace Presentation.Client.Pages.Admin.SubmitForm
{
    /// <summary>Shows one submission {Id} of form {FormId}: who sent it and each question with its answer.</summary>
    [Authorize]
    [Route("/submitform/{FormId:int}/{Id:int}")]
    public partial class Details
    {
        [Inject] private IFormManager _formManager { get; set; }
        [Inject] private IStringLocalizer<DisplayNameResource> NameLoc { get; set; }
        [Inject] private IStringLocalizer<CMSResource> CMSLoc { get; set; }

        [Parameter] public int FormId { get; set; }
        [Parameter] public int Id { get; set; }

        /// <summary>
        /// The core API address with a slash appended, so a path can be joined directly after it.
        /// </summary>
        private static readonly string ApiBaseUrl = Presentation.Client.Infrastructure.Routes.Url.CoreApi + "/";

        private GetSubmitFormResponse submit;
        private string error;

        /// <summary>
        /// Runs only on first initialisation; a later change of FormId or Id on the same instance
        /// does not fetch again.
        /// </summary>
        protected override async Task OnInitializedAsync()
        {
            var result = await _formManager.GetSubmitForm(FormId, Id);
            if (result.Succeeded)
            {
                submit = result.Data;
            }
            else
            {
                error = result.Title;
            }
        }
    }
}

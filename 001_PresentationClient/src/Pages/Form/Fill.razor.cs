/*
 * Loads countries, provinces and the form with its inputs, then maps the form into a request whose
 * inputs are the fields the page binds. Each input gets its label, starting value and choice list
 * in the UI language read from the CMS resource, so the Persian and English text both come from
 * the same input. SubmitForm sends only inputs with a non-blank value to the form manager. On
 * success it shows a message in that language and navigates to the choice of types; on failure it
 * stays and records the title.
 */
using AutoMapper;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.Extensions.Localization;
using Microsoft.JSInterop;
using Presentation.Client.Helpers;
using Presentation.Client.Infrastructure.Managers.Booth;
using Presentation.Client.Infrastructure.Managers.Form;
using Presentation.Client.Infrastructure.Mappings;
using Presentation.Client.Shared;
using Shared.Requests.Exhibition.Form;
using Shared.Resources;
using Shared.Responses.Exhibition.Common;
using Shared.Responses.Exhibition.Form;

namespace Presentation.Client.Pages.Form
{
    /// <summary>
    /// Fills dynamic form {FormId} (a competition or bootcamp registration), with the inputs shown
    /// as on the Inoyar page; after sending it goes back to the choice of competitions.
    /// </summary>
    [Authorize]
    [Layout(typeof(MainLayoutWithOutMenu))]
    [Route("/f/id/{FormId:int}")]
    public partial class Fill
    {
        [Inject] private IFormManager _formManager { get; set; }
        [Inject] private IBoothManager _boothManager { get; set; }
        [Inject] private NavigationManager _navigationManager { get; set; }
        [Inject] private IStringLocalizer<DisplayNameResource> NameLoc { get; set; }
        [Inject] private IStringLocalizer<CMSResource> CMSLoc { get; set; }
        [Inject] private IJSRuntime JS { get; set; }

        [Parameter] public int FormId { get; set; }

        private FormResponse form;
        private UserFormRequest request = new();
        private List<CountryResponse> countries = new();
        private List<ProvinceResponse> provinces = new();
        /// <summary>
        /// Defaults to "fa" until OnInitializedAsync reads the language from the resource; any
        /// value other than "fa" selects the English fields.
        /// </summary>
        private string lan = "fa";
        private bool requesting;
        private int requestStatus;
        private string requestFailedError;
        private string loadFailedError;

        protected override async Task OnInitializedAsync()
        {
            lan = CMSLoc["Lan"];
            var countriesResult = await _boothManager.GetCountriesAsync();
            // A lookup without data leaves an empty list rather than null, so the page can still
            // render its country and province choices.
            countries = countriesResult.Data ?? new();
            var provincesResult = await _boothManager.GetProvincesAsync();
            provinces = provincesResult.Data ?? new();

            var result = await _formManager.GetFormAndInputsByIdAsync(FormId);
            // On failure form stays null and request stays empty; loadFailedError carries the
            // reason for the page to show.
            if (!result.Succeeded)
            {
                loadFailedError = result.Title;
                return;
            }
            form = result.Data;
            // A mapper is built from FormProfile on each load; the mapped inputs still hold both
            // language variants, which the loop below chooses between.
            request = new MapperConfiguration(c => c.AddProfile<FormProfile>()).CreateMapper().Map<FormResponse, UserFormRequest>(form);
            foreach (var input in request.Inputs ?? new())
            {
                // e.g. with lan "en" an input gets Name_En as its label, DefaultValueEn as its
                // starting value and PossibleValuesEn as its choices.
                input.Name = lan == "fa" ? input.Name_Fa : input.Name_En;
                input.Value = lan == "fa" ? input.DefaultValueFa : input.DefaultValueEn;
                input.PossibleValues = lan == "fa" ? input.PossibleValuesFa : input.PossibleValuesEn;
                input.Language = lan;
            }
        }

        private async Task SubmitForm()
        {
            requesting = true;
            // Blank or whitespace values are dropped, so empty fields are not sent at all; e.g.
            // three inputs holding "a", " " and "b" send two items.
            var items = (request.Inputs ?? new())
                .Where(i => !string.IsNullOrWhiteSpace(i.Value))
                .Select(i => new DynamicFormInputRequest { Id = i.Id, Value = i.Value })
                .ToList();
            var result = await _formManager.RegisterFormByIdAsync(items, FormId);
            requesting = false;
            if (result.Succeeded)
            {
                requestStatus = 1;
                // Shows the Persian message when lan is "fa" and the English one otherwise; the
                // call is awaited before navigation starts.
                await JS.SwalSuccess(lan, lan == "fa" ? "اطلاعات با موفقیت ثبت شد . با تشکر" : "Your information has been successfully submitted");
                _navigationManager.NavigateTo("/register/selecttype");
            }
            else
            {
                // On failure the inputs keep their values, so the user can correct them and send
                // again.
                requestStatus = 2;
                requestFailedError = result.Title;
            }
        }
    }
}

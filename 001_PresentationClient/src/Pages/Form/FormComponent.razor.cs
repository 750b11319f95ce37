/*
 * Loads the current dynamic form, maps it into a request and gives each input its label, starting
 * value and choices in the CMS language. OnStateChange is raised after every load attempt, whether
 * or not it succeeded, and again after each successful submit, so the parent can read its state
 * again. Submit sends only inputs with a non-blank value, tagged with the loaded form's id.
 */
using AutoMapper;
using Microsoft.AspNetCore.Components;
using Microsoft.Extensions.Localization;
using Presentation.Client.Infrastructure.Managers.Form;
using Presentation.Client.Infrastructure.Mappings;
using Shared.Requests.Exhibition.Form;
using Shared.Resources;
using Shared.Responses.Exhibition.Form;

namespace Presentation.Client.Pages.Form
{
    /// <summary>
    /// The booth registration form (booth state 0). It tells the dashboard to read the booth's
    /// state again once it has loaded and once it is sent.
    /// </summary>
    public partial class FormComponent
    {
        [Inject] private IFormManager _formManager { get; set; }
        [Inject] private IStringLocalizer<CMSResource> CMSLoc { get; set; }

        [Parameter] public EventCallback OnStateChange { get; set; }

        private FormResponse form;
        private UserFormRequest request = new();
        private string error;

        protected override async Task OnInitializedAsync()
        {
            var result = await _formManager.GetDynamicFormAsync();
            if (result.Succeeded)
            {
                form = result.Data;
                request = new MapperConfiguration(c => c.AddProfile<FormProfile>()).CreateMapper().Map<UserFormRequest>(form);
                // Any language other than "fa" uses the English fields of each input.
                var fa = CMSLoc["Lan"] == "fa";
                foreach (var input in request.Inputs ?? new())
                {
                    input.Name = fa ? input.Name_Fa : input.Name_En;
                    input.Value = fa ? input.DefaultValueFa : input.DefaultValueEn;
                    input.PossibleValues = fa ? input.PossibleValuesFa : input.PossibleValuesEn;
                }
            }
            // Raised even when loading failed, so the parent hears back from the first load either
            // way.
            await OnStateChange.InvokeAsync();
        }

        private async Task Submit()
        {
            // form.Id ties the sent items to the form that was loaded.
            var dynamicForm = new DynamicFormRequest { FormId = form.Id, Items = new() };
            // Blank or whitespace values are skipped, so only filled inputs become items.
            foreach (var input in request.Inputs.Where(i => !string.IsNullOrWhiteSpace(i.Value)))
            {
                dynamicForm.Items.Add(new DynamicFormInputRequest { Id = input.Id, Value = input.Value });
            }
            var result = await _formManager.RegisterDynamicFormAsync(dynamicForm);
            // A success clears any earlier error; a failure shows the result title and does not
            // notify the parent.
            error = result.Succeeded ? null : result.Title;
            if (result.Succeeded)
            {
                await OnStateChange.InvokeAsync();
            }
        }
    }
}

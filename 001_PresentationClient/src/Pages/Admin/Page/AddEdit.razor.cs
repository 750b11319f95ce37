/*
 * A Blazor page component, reached by a create route and an edit route, renders a bilingual page
 * form by building its render tree by hand and saves it through the page manager. In edit mode it
 * loads the page by Id, maps the result into a PageRequest with AutoMapper and binds every input
 * to that request; in create mode it keeps a fresh request. Each field helper opens a region at
 * the sequence number its caller gives, so the helpers can reuse the same inner sequence numbers
 * without clashing. Submitting sets a busy flag, then calls EditAsync or AddAsync and either
 * navigates to the page list or stores the error title, which the next render shows above the
 * card.
 */
using AutoMapper;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;
using Presentation.Client.Components.FormInputs;
using Presentation.Client.Infrastructure.Mappings;
using Presentation.Client.Infrastructure.Managers.BootcampRegistration;
using Presentation.Client.Infrastructure.Managers.Booth;
using Presentation.Client.Infrastructure.Managers.Form;
using Presentation.Client.Infrastructure.Managers.Identity.Account;
using Presentation.Client.Infrastructure.Managers.Identity.Authentication;
using Presentation.Client.Infrastructure.Managers.Identity.Roles;
using Presentation.Client.Infrastructure.Managers.Identity.Users;
using Presentation.Client.Infrastructure.Managers.Page;
using Presentation.Client.Infrastructure.Managers.Payment;
using Presentation.Client.Infrastructure.Managers.Preferences;
using Shared.Requests.Exhibition.Page;
using System;
using System.Linq.Expressions;
using System.Net.Http;
using System.Threading.Tasks;

namespace Presentation.Client.Pages.Admin.Page
{
    /// <summary>
    /// Both routes map to this one component; Id stays null on the create route, and the int
    /// constraint means an edit URL with a non-numeric segment does not match at all.
    /// </summary>
    [Authorize]
    [Route("/page/create")]
    [Route("/page/edit/{Id:int}")]
    public class AddEdit : ComponentBase
    {
        #region Parameters

        /// <summary>
        /// A null Id selects create mode everywhere below: the title, the load in
        /// OnParametersSetAsync and the call made by SubmitForm.
        /// </summary>
        [Parameter] public int? Id { get; set; }

        #endregion Parameters

        #region Properties

        /// <summary>
        /// The EditForm's model; the code swaps in a new instance rather than clearing fields, and
        /// EditForm builds a new EditContext when its Model changes, so old validation state is
        /// dropped as well.
        /// </summary>
        private PageRequest request = new PageRequest();
        private bool requesting;
        /// <summary>
        /// 0 before any submit, 1 after a successful save, 2 after a failed one; only 2 changes
        /// what is rendered.
        /// </summary>
        private int requestStatus;
        /// <summary>
        /// Holds the Title of the failed response and is shown only while requestStatus is 2.
        /// </summary>
        private string requestFailedError;
        /// <summary>
        /// Built only when an Id is present, inside OnParametersSetAsync, just before it is needed
        /// for mapping.
        /// </summary>
        private IMapper _mapper;

        /// <summary>
        /// Shared by text inputs and selects; the rich-text editor is not given this class.
        /// </summary>
        private const string InputCssClass = "form-control form-control-solid h-auto py-7 px-6 rounded-lg form-control-bl";

        #endregion Properties

        #region Rendering

        /// <summary>
        /// Sequence numbers are fixed literals so the renderer can diff frames between renders; the
        /// create and edit titles use different numbers (7 and 8) so a switch of mode is seen as a
        /// different frame.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            // The error alert sits above the card; on success the page navigates away, so no
            // success banner is needed.
            if (requestStatus == 2)
            {
                builder.OpenElement(0, "div");
                builder.AddAttribute(1, "class", "alert alert-danger");
                builder.AddContent(2, requestFailedError);
                builder.CloseElement();
            }
            builder.OpenElement(3, "div");
            builder.AddAttribute(4, "class", "card card-xl-stretch mb-xl-8");
            builder.OpenElement(5, "div");
            builder.AddAttribute(6, "class", "card-header ");
            if (!Id.HasValue)
            {
                builder.AddContent(7, CMSLoc["CreateTitle"].Value);
            }
            else
            {
                builder.AddContent(8, CMSLoc["EditTitle"].Value);
            }
            builder.CloseElement();
            builder.AddMarkupContent(9, "\r\n\t");
            builder.OpenElement(10, "div");
            builder.AddAttribute(11, "class", "card-body");
            builder.OpenComponent<EditForm>(12);
            builder.AddAttribute(13, "Model", request);
            // SubmitForm runs only when validation passes; creating the callback with this as
            // receiver makes the component re-render around the awaited task.
            builder.AddAttribute(14, "OnValidSubmit", EventCallback.Factory.Create<EditContext>(this, new Func<Task>(SubmitForm)));
            // The EditContext argument is ignored; the lambda returns the RenderFormFields method
            // group, which converts to a RenderFragment.
            builder.AddAttribute(15, "ChildContent", (RenderFragment<EditContext>)(context => RenderFormFields));
            builder.CloseComponent();
            builder.CloseElement();
            builder.CloseElement();
        }

        /// <summary>
        /// The DataAnnotationsValidator comes first so the attributes on PageRequest drive
        /// validation; each field then gets its own region number from 1 to 15, which is why the
        /// helpers can all start their inner numbering at 0.
        /// </summary>
        private void RenderFormFields(RenderTreeBuilder builder)
        {
            builder.OpenComponent<DataAnnotationsValidator>(0);
            builder.CloseComponent();

            RenderTextInput(builder, 1, NameLoc["Title_Fa"], request.Title_Fa, v => request.Title_Fa = v, () => request.Title_Fa);
            RenderTextInput(builder, 2, NameLoc["Title_En"], request.Title_En, v => request.Title_En = v, () => request.Title_En);
            RenderTextInput(builder, 3, NameLoc["Description_Fa"], request.Description_Fa, v => request.Description_Fa = v, () => request.Description_Fa);
            RenderTextInput(builder, 4, NameLoc["Description_En"], request.Description_En, v => request.Description_En = v, () => request.Description_En);

            // The language select takes its options from RenderLanguageOptions, whose values are
            // 0, 1 and 2; InputSelect converts the chosen string to the type of ForEn.
            RenderSelect(builder, 5, NameLoc["ForEn"], request.ForEn, v => request.ForEn = v, () => request.ForEn, RenderLanguageOptions);

            // The Persian editor takes its language from the localized "Lan" entry, while the
            // English editor is fixed to "en"; each editor gets a distinct Id string.
            RenderEditor(builder, 6, NameLoc["Content_Fa"], "Content_Fa", CMSLoc["Lan"], request.Content_Fa, v => request.Content_Fa = v, () => request.Content_Fa);
            RenderEditor(builder, 7, NameLoc["Content_En"], "Content_En", "en", request.Content_En, v => request.Content_En = v, () => request.Content_En);

            RenderTextInput(builder, 8, NameLoc["Keywords_Fa"], request.Keywords_Fa, v => request.Keywords_Fa = v, () => request.Keywords_Fa);
            RenderTextInput(builder, 9, NameLoc["Keywords_En"], request.Keywords_En, v => request.Keywords_En = v, () => request.Keywords_En);

            // Both flags use the yes/no options, whose values "false" and "true" InputSelect
            // parses back into the bound type.
            RenderSelect(builder, 10, NameLoc["IsActive"], request.IsActive, v => request.IsActive = v, () => request.IsActive, RenderYesNoOptions);
            RenderSelect(builder, 11, NameLoc["IsButtonActive"], request.IsButtonActive, v => request.IsButtonActive = v, () => request.IsButtonActive, RenderYesNoOptions);

            RenderTextInput(builder, 12, NameLoc["ButtonText_Fa"], request.ButtonText_Fa, v => request.ButtonText_Fa = v, () => request.ButtonText_Fa);
            RenderTextInput(builder, 13, NameLoc["ButtonText_En"], request.ButtonText_En, v => request.ButtonText_En = v, () => request.ButtonText_En);
            RenderTextInput(builder, 14, NameLoc["ButtonLink_Fa"], request.ButtonLink_Fa, v => request.ButtonLink_Fa = v, () => request.ButtonLink_Fa);
            RenderTextInput(builder, 15, NameLoc["ButtonLink_En"], request.ButtonLink_En, v => request.ButtonLink_En = v, () => request.ButtonLink_En);

            builder.OpenElement(16, "div");
            builder.AddAttribute(17, "class", "form-group");
            builder.OpenElement(18, "button");
            // While requesting, the class gains "btn-pulse"; otherwise concatenating null leaves
            // just a trailing space after "btn-hero-success".
            builder.AddAttribute(19, "class", "btn btn-hero-success " + (requesting ? "btn-pulse" : null));
            builder.AddAttribute(20, "type", "submit");
            builder.AddContent(21, CMSLoc["Send"].Value);
            builder.CloseElement();
            builder.CloseElement();
        }

        /// <summary>
        /// Inside the region, RenderLabel uses numbers 2 to 5, so the markup after it starts at 6,
        /// the input uses 7 to 13 and the validation message uses 15 and 16.
        /// </summary>
        private void RenderTextInput(RenderTreeBuilder builder, int sequence, string label, string value, Action<string> setValue, Expression<Func<string>> valueExpression)
        {
            builder.OpenRegion(sequence);
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "form-group");
            RenderLabel(builder, 2, label, false);
            builder.AddMarkupContent(6, "\r\n\t\t\t\t");
            builder.OpenComponent<InputText>(7);
            builder.AddAttribute(8, "class", InputCssClass);
            builder.AddAttribute(9, "type", "text");
            builder.AddAttribute(10, "autocomplete", "off");
            builder.AddAttribute(11, "Value", value);
            builder.AddAttribute(12, "ValueChanged", EventCallback.Factory.Create<string>(this, setValue));
            // InputBase needs ValueExpression to identify the field for validation, and the same
            // expression is passed to ValidationMessage so the messages match the field.
            builder.AddAttribute(13, "ValueExpression", valueExpression);
            builder.CloseComponent();
            builder.AddMarkupContent(14, "\r\n\t\t\t\t");
            RenderValidationMessage(builder, 15, valueExpression);
            builder.CloseElement();
            builder.CloseRegion();
        }

        /// <summary>
        /// Same layout as RenderTextInput but with InputCKEditor, which takes an Id and a language
        /// instead of a CSS class and input type; the validation message here uses 14 and 15.
        /// </summary>
        private void RenderEditor(RenderTreeBuilder builder, int sequence, string label, string id, string language, string value, Action<string> setValue, Expression<Func<string>> valueExpression)
        {
            builder.OpenRegion(sequence);
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "form-group");
            RenderLabel(builder, 2, label, false);
            builder.AddMarkupContent(6, "\r\n\t\t\t\t");
            builder.OpenComponent<InputCKEditor>(7);
            builder.AddAttribute(8, "Id", id);
            builder.AddAttribute(9, "Lan", language);
            builder.AddAttribute(10, "Value", value);
            builder.AddAttribute(11, "ValueChanged", EventCallback.Factory.Create<string>(this, setValue));
            builder.AddAttribute(12, "ValueExpression", valueExpression);
            builder.CloseComponent();
            builder.AddMarkupContent(13, "\r\n\t\t\t\t");
            RenderValidationMessage(builder, 14, valueExpression);
            builder.CloseElement();
            builder.CloseRegion();
        }

        /// <summary>
        /// Generic so one helper serves any bound type; the options fragment becomes the select's
        /// ChildContent.
        /// </summary>
        private void RenderSelect<TValue>(RenderTreeBuilder builder, int sequence, string label, TValue value, Action<TValue> setValue, Expression<Func<TValue>> valueExpression, RenderFragment options)
        {
            builder.OpenRegion(sequence);
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "form-group");
            // Only selects pass true here, so they are the only fields that show the red asterisk.
            RenderLabel(builder, 2, label, true);
            builder.AddMarkupContent(6, "\r\n\t\t\t\t");
            builder.OpenComponent<InputSelect<TValue>>(7);
            builder.AddAttribute(8, "class", InputCssClass);
            builder.AddAttribute(9, "Value", value);
            builder.AddAttribute(10, "ValueChanged", EventCallback.Factory.Create<TValue>(this, setValue));
            builder.AddAttribute(11, "ValueExpression", valueExpression);
            builder.AddAttribute(12, "ChildContent", options);
            builder.CloseComponent();
            builder.AddMarkupContent(13, "\r\n\t\t\t\t");
            RenderValidationMessage(builder, 14, valueExpression);
            builder.CloseElement();
            builder.CloseRegion();
        }

        /// <summary>
        /// Always reserves four numbers from sequence to sequence+3; sequence+2 is used only when
        /// required is true, so the numbers of the label text stay the same whether or not the star
        /// is rendered.
        /// </summary>
        private static void RenderLabel(RenderTreeBuilder builder, int sequence, string text, bool required)
        {
            builder.OpenElement(sequence, "label");
            builder.AddAttribute(sequence + 1, "class", "font-size-h6 font-weight-bolder text-dark");
            if (required)
            {
                builder.AddMarkupContent(sequence + 2, "<span class=\"text-danger\">*</span> ");
            }
            builder.AddContent(sequence + 3, text);
            builder.CloseElement();
        }

        /// <summary>
        /// Uses sequence and sequence+1; For must be the same expression the input was bound with,
        /// or the message finds no errors for the field.
        /// </summary>
        private static void RenderValidationMessage<TValue>(RenderTreeBuilder builder, int sequence, Expression<Func<TValue>> valueExpression)
        {
            builder.OpenComponent<ValidationMessage<TValue>>(sequence);
            builder.AddAttribute(sequence + 1, "For", valueExpression);
            builder.CloseComponent();
        }

        /// <summary>
        /// Static because it reads no localizer: the option texts are fixed markup, and the first
        /// option is empty so that no choice is preselected.
        /// </summary>
        private static void RenderLanguageOptions(RenderTreeBuilder builder)
        {
            builder.AddMarkupContent(0, "<option></option>\r\n\t\t\t\t\t");
            builder.AddMarkupContent(1, "<option value=\"0\">برای هر دو</option>\r\n\t\t\t\t\t");
            builder.AddMarkupContent(2, "<option value=\"1\"> برای فارسی</option>\r\n\t\t\t\t\t");
            builder.AddMarkupContent(3, "<option value=\"2\"> برای انگلیسی</option>");
        }

        /// <summary>
        /// An instance method because its labels come from NameLoc; as in the language options, the
        /// first option is empty.
        /// </summary>
        private void RenderYesNoOptions(RenderTreeBuilder builder)
        {
            builder.AddMarkupContent(0, "<option></option>\r\n\t\t\t\t\t");
            builder.OpenElement(1, "option");
            builder.AddAttribute(2, "value", "false");
            builder.AddContent(3, NameLoc["No"].Value);
            builder.CloseElement();
            builder.AddMarkupContent(4, "\r\n\t\t\t\t\t");
            builder.OpenElement(5, "option");
            builder.AddAttribute(6, "value", "true");
            builder.AddContent(7, NameLoc["Yes"].Value);
            builder.CloseElement();
        }

        #endregion Rendering

        #region Methods

        /// <summary>
        /// Runs on each parameter set, including when the router reuses this instance to move
        /// between the create and edit routes.
        /// </summary>
        protected override async Task OnParametersSetAsync()
        {
            if (Id.HasValue)
            {
                _mapper = new MapperConfiguration(c =>
                {
                    c.AddProfile<PageProfile>();
                }).CreateMapper();

                // The request is reset before the await, so the form that renders while the load
                // is pending is empty rather than showing the previous page.
                request = new PageRequest();
                var response = await _pageManager.GetByIdAsync(Id.Value);
                if (response.Succeeded)
                {
                    // If loading fails the request stays empty, so the form shows an empty
                    // page with no error message.
                    request = _mapper.Map<PageRequest>(response.Data);
                }
            }
            else if (request.Id != 0)
            {
                request = new PageRequest();
                StateHasChanged();
            }
        }

        /// <summary>
        /// Repeats the same reset after every render; the StateHasChanged call causes one more
        /// render, after which request.Id is 0, so the check stops firing and cannot loop.
        /// </summary>
        protected override void OnAfterRender(bool firstRender)
        {
            if (!Id.HasValue && request.Id != 0)
            {
                request = new PageRequest();
                StateHasChanged();
            }
        }

        /// <summary>
        /// requesting is set first so that the render which happens while the manager call is
        /// pending shows the pulsing button.
        /// </summary>
        private async Task SubmitForm()
        {
            requesting = true;
            if (Id.HasValue)
            {
                // The form has no Id field, so the route Id is copied in before the edit; in
                // create mode request.Id is left as is, which is 0 for a fresh request.
                request.Id = Id.Value;
                var response = await _pageManager.EditAsync(request);
                if (response.Succeeded)
                {
                    requesting = false;
                    requestStatus = 1;
                    // requestStatus 1 is never seen, because the page leaves for the list right
                    // away.
                    _navigationManager.NavigateTo($"/pages/");
                }
                else
                {
                    requesting = false;
                    requestStatus = 2;
                    // requesting is cleared on both outcomes; the component re-renders after the
                    // handler finishes, which shows the alert with this Title.
                    requestFailedError = response.Title;
                }
            }
            else
            {
                var response = await _pageManager.AddAsync(request);
                if (response.Succeeded)
                {
                    requesting = false;
                    requestStatus = 1;
                    _navigationManager.NavigateTo($"/pages/");
                }
                else
                {
                    requesting = false;
                    requestStatus = 2;
                    requestFailedError = response.Title;
                }
            }
        }

        #endregion Methods

        #region Service

        /// <summary>
        /// Used for GetByIdAsync, EditAsync and AddAsync; these three calls are the component's
        /// only data access.
        /// </summary>
        [Inject] private IPageManager _pageManager { get; set; }
        [Inject] private IBootcampRegistrationManager _bootcampRegistrationManager { get; set; }
        [Inject] private IPaymentManager _paymentManager { get; set; }
        [Inject] private IBoothManager _boothManager { get; set; }
        [Inject] private IFormManager _formManager { get; set; }
        [Inject] private IUserManager _userManager { get; set; }
        [Inject] private IRoleManager _roleManager { get; set; }
        [Inject] private PreferenceManager _preferenceManager { get; set; }
        [Inject] private Infrastructure.Managers.Interceptors.IHttpInterceptorManager _interceptor { get; set; }
        [Inject] private HttpClient _httpClient { get; set; }
        [Inject] private IAuthorizationService _authorizationService { get; set; }
        [Inject] private Presentation.Client.Infrastructure.Authentication.BlazorHeroStateProvider _stateProvider { get; set; }
        [Inject] private Blazored.LocalStorage.ILocalStorageService _localStorage { get; set; }
        /// <summary>
        /// Used only to go to the page list after a successful save.
        /// </summary>
        [Inject] private NavigationManager _navigationManager { get; set; }
        [Inject] private IAccountManager _accountManager { get; set; }
        [Inject] private IAuthenticationManager _authenticationManager { get; set; }

        [Inject] private Microsoft.Extensions.Localization.IStringLocalizer<global::Shared.Resources.MenuResource> MenuLoc { get; set; }
        [Inject] private Microsoft.Extensions.Localization.IStringLocalizer<global::Shared.Resources.ErrorMessageResource> ErrorLoc { get; set; }
        [Inject] private Microsoft.Extensions.Localization.IStringLocalizer<global::Shared.Resources.Exhibition.BoothResource> BoothLoc { get; set; }
        /// <summary>
        /// Supplies the field labels and the Yes/No option texts.
        /// </summary>
        [Inject] private Microsoft.Extensions.Localization.IStringLocalizer<global::Shared.Resources.DisplayNameResource> NameLoc { get; set; }
        /// <summary>
        /// Supplies the card titles, the Send button text and the language passed to the Persian
        /// editor.
        /// </summary>
        [Inject] private Microsoft.Extensions.Localization.IStringLocalizer<global::Shared.Resources.CMSResource> CMSLoc { get; set; }
        [Inject] private Microsoft.JSInterop.IJSRuntime JS { get; set; }

        #endregion Service
    }
}

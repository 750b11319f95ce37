/*
 * Blazor admin page that creates or edits one event, building its form in C# instead of markup.
 * When an integer Id arrives in the route, OnParametersSetAsync fetches the event, maps it into
 * the shared request model with AutoMapper and turns its stored image names into editable upload
 * slots; without an Id the model starts blank. BuildRenderTree wraps RenderFormBody in an EditForm
 * bound to request, and the Render helpers each add one labelled input inside its own render
 * region. On a valid submit, SubmitForm folds the image slots back into the image list, calls add
 * or edit on the event manager, and either navigates to the events list or shows the failure title
 * above the form.
 */
using AutoMapper;
using Blazored.LocalStorage;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.Extensions.Localization;
using Microsoft.JSInterop;
using Presentation.Client.Components.FormInputs;
using Presentation.Client.Infrastructure.Authentication;
using Presentation.Client.Infrastructure.Managers.Preferences;
using Presentation.Client.Infrastructure.Mappings;
using Presentation.Client.Infrastructure.Managers.Interceptors;
using Presentation.Client.Infrastructure.Managers.Identity.Account;
using Presentation.Client.Infrastructure.Managers.Identity.Authentication;
using Presentation.Client.Infrastructure.Managers.Identity.Roles;
using Presentation.Client.Infrastructure.Managers.Identity.Users;
using Shared.Requests.Exhibition.Booth;
using Shared.Requests.Exhibition.Event;
using Shared.Resources;
using Shared.Resources.Exhibition;
using Shared.Responses.Exhibition.Event;
using Shared.Responses.Exhibition.Form;
using Shared.Responses.Identity;
using Shared.Wrapper;
using System;
using System.Linq.Expressions;
using System.Net.Http;
using System.Threading.Tasks;
using System.Linq;
using Presentation.Client.Infrastructure.Managers.Payment;
using Presentation.Client.Infrastructure.Managers.Event;
using Presentation.Client.Infrastructure.Managers.BootcampRegistration;
using Presentation.Client.Infrastructure.Managers.Booth;
using Presentation.Client.Infrastructure.Managers.Form;

namespace Presentation.Client.Pages.Admin.Event
{
    /// <summary>
    /// One component serves two routes: "/event/create" leaves Id null, and "/event/edit/{Id:int}"
    /// fills it, so every branch below treats Id.HasValue as meaning edit mode.
    /// </summary>
    [Authorize]

    [Route("/event/create")]
    [Route("/event/edit/{Id:int}")]
    public class AddEdit : ComponentBase
    {
        #region Managers

        /// <summary>
        /// Source of the three server calls this page makes: GetByIdAsync when loading, and
        /// AddAsync or EditAsync when submitting.
        /// </summary>
        [Inject] private IEventManager _eventManager { get; set; }

        #endregion Managers

        #region Parameters

        /// <summary>
        /// Null on the create route; the int constraint means a non-numeric segment never matches
        /// the edit route, so a present value is always an int.
        /// </summary>
        [Parameter] public int? Id { get; set; }

        #endregion Parameters

        #region BlazorHeroAdd
        [Inject] private IBootcampRegistrationManager _bootcampRegistrationManager { get; set; }
        [Inject] private IPaymentManager _paymentManager { get; set; }
        [Inject] private IBoothManager _boothManager { get; set; }
        [Inject] private IFormManager _formManager { get; set; }
        [Inject] private IUserManager _userManager { get; set; }
        [Inject] private IRoleManager _roleManager { get; set; }
        [Inject] private PreferenceManager _preferenceManager { get; set; }
        [Inject] private IHttpInterceptorManager _interceptor { get; set; }
        [Inject] private HttpClient _httpClient { get; set; }
        [Inject] private IAuthorizationService _authorizationService { get; set; }
        [Inject] private BlazorHeroStateProvider _stateProvider { get; set; }
        [Inject] private ILocalStorageService _localStorage { get; set; }
        /// <summary>
        /// Used only after a successful save, to move to "/events/" without a full page reload.
        /// </summary>
        [Inject] private NavigationManager _navigationManager { get; set; }
        [Inject] private IAccountManager _accountManager { get; set; }
        [Inject] private IAuthenticationManager _authenticationManager { get; set; }

        [Inject] private IStringLocalizer<MenuResource> MenuLoc { get; set; }
        [Inject] private IStringLocalizer<ErrorMessageResource> ErrorLoc { get; set; }
        [Inject] private IStringLocalizer<BoothResource> BoothLoc { get; set; }
        /// <summary>
        /// Supplies every field label through RenderLabel, keyed by the same names the helpers
        /// receive (for example "Title_Fa").
        /// </summary>
        [Inject] private IStringLocalizer<DisplayNameResource> NameLoc { get; set; }
        /// <summary>
        /// Supplies the card title, the Send button text and the language code handed to the
        /// Persian content editor.
        /// </summary>
        [Inject] private IStringLocalizer<CMSResource> CMSLoc { get; set; }
        [Inject] private IJSRuntime JS { get; set; }

        #endregion BlazorHeroAdd

        #region Fields

        /// <summary>
        /// Shared by the text, number and select inputs so every field in the form looks the same.
        /// </summary>
        private const string InputCss = "form-control form-control-solid h-auto py-7 px-6 rounded-lg form-control-bl";
        private const string LabelCss = "font-size-h6 font-weight-bolder text-dark";

        /// <summary>
        /// The single form model shared by loading, rendering and submitting; it is replaced, not
        /// cleared, whenever the page switches between edit and create.
        /// </summary>
        private EventRequest request = new EventRequest();
        private bool requesting;
        /// <summary>
        /// 0 before any submit, 1 after a successful save, 2 after a failed load or save; the
        /// renderer only reacts to 2 by showing the error banner.
        /// </summary>
        private int requestStatus;
        /// <summary>
        /// Holds the Title of the failed result, shown in the red alert at the top of the page.
        /// </summary>
        private string requestFailedError;
        /// <summary>
        /// Built only in the edit branch of OnParametersSetAsync, from EventProfile, just before it
        /// is needed.
        /// </summary>
        private IMapper _mapper;

        #endregion Fields

        #region Methods

        /// <summary>
        /// Bound to the Add button; it creates the image list on first use and appends an empty
        /// slot, which the render loop turns into a new upload input whose fileName stays null
        /// until a file is chosen.
        /// </summary>
        private void AddImage()
        {
            if (request.EventImages == null)
            {
                request.EventImages = new System.Collections.Generic.List<global::Shared.Requests.Exhibition.Event.EventImageRequest>();
            }
            request.EventImages.Add(new global::Shared.Requests.Exhibition.Event.EventImageRequest());
        }

        /// <summary>
        /// Runs whenever route parameters are set, including when the router reuses this instance
        /// after moving between the edit and create URLs, so it must both load and reset.
        /// </summary>
        protected override async Task OnParametersSetAsync()
        {
            if (Id.HasValue)
            {
                // The mapper is rebuilt on each load rather than injected.
                var mapperConfiguration = new MapperConfiguration(c => { c.AddProfile<EventProfile>(); });
                _mapper = mapperConfiguration.CreateMapper();
                // Reset first so that, if the fetch fails, the form shows a blank model and not
                // the previously loaded event.
                request = new EventRequest();
                var result = await _eventManager.GetByIdAsync(Id.Value);
                if (result.Succeeded)
                {
                    request = _mapper.Map<EventResponse, EventRequest>(result.Data);
                    // Stored image names arrive as plain strings; each becomes its own
                    // EventImageRequest so it gets an upload slot. For example, Images ["a.jpg",
                    // "b.png"] yields two slots that already show those files.
                    var bgImages = request.Images;
                    foreach (var image in bgImages)
                    {
                        if (request.EventImages == null)
                        {
                            request.EventImages = new System.Collections.Generic.List<global::Shared.Requests.Exhibition.Event.EventImageRequest>();
                        }
                        request.EventImages.Add(new global::Shared.Requests.Exhibition.Event.EventImageRequest() { fileName = image });
                    }
                }
                else
                {
                    // On a failed fetch the form still renders, empty, with the error banner above
                    // it.
                    requestStatus = 2;
                    requestFailedError = result.Title;
                }
            }
            else if (request.Id != 0)
            {
                request = new EventRequest();
                StateHasChanged();
            }
        }

        /// <summary>
        /// Repeats the create-mode reset after each render, catching a leftover edited model that
        /// OnParametersSetAsync did not replace.
        /// </summary>
        protected override void OnAfterRender(bool firstRender)
        {
            if (!Id.HasValue && request.Id != 0)
            {
                request = new EventRequest();
                StateHasChanged();
            }
        }

        /// <summary>
        /// Invoked by EditForm only after DataAnnotationsValidator accepts request, so it never
        /// sees a model failing its attributes.
        /// </summary>
        private async Task SubmitForm()
        {
            // Image slots are the editing form and Images is what the server receives; empty slots
            // are dropped. For example, slots "a.jpg", null and "" become Images ["a.jpg"]. With
            // no slots at all, Images keeps whatever it held before.
            if (request.EventImages != null && request.EventImages.Any())
            {
                request.Images = request.EventImages.Where(r => r.fileName != null && r.fileName != "").Select(r => r.fileName).ToList();
            }
            // Set before the awaited call, so the render that happens while the call is pending
            // gives the submit button its pulse class.
            requesting = true;
            if (Id.HasValue)
            {
                // The route Id is written into the model so the edit targets the event in the URL
                // whatever Id the mapped model carried.
                request.Id = Id.Value;
                var result = await _eventManager.EditAsync(request);
                if (result.Succeeded)
                {
                    requesting = false;
                    requestStatus = 1;
                    // After a successful edit the user leaves the page; requestStatus 1 is set but
                    // nothing on this page displays it.
                    _navigationManager.NavigateTo("/events/", false);
                }
                else
                {
                    // On failure the user stays on the form with their input intact and the
                    // server's error title shown.
                    requesting = false;
                    requestStatus = 2;
                    requestFailedError = result.Title;
                }
            }
            else
            {

                // Create path: request.Id is left as the model holds it, which is 0 for a fresh
                // EventRequest.
                var result = await _eventManager.AddAsync(request);
                if (result.Succeeded)
                {
                    requesting = false;
                    requestStatus = 1;
                    _navigationManager.NavigateTo("/events/", false);
                }
                else
                {
                    requesting = false;
                    requestStatus = 2;
                    requestFailedError = result.Title;
                }
            }
        }

        #endregion Methods

        #region Rendering

        /// <summary>
        /// Builds the page by hand: optional error alert, then a card whose header shows the edit
        /// or create title and whose body holds the EditForm.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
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
            builder.AddContent(7, Id.HasValue ? CMSLoc["EditTitle"].Value : CMSLoc["CreateTitle"].Value);
            builder.CloseElement();

            builder.OpenElement(8, "div");
            builder.AddAttribute(9, "class", "card-body");
            builder.OpenComponent<EditForm>(10);
            builder.AddAttribute(11, "Model", request);
            // Wiring SubmitForm to OnValidSubmit, not OnSubmit, makes validation a precondition of
            // saving.
            builder.AddAttribute(12, "OnValidSubmit", EventCallback.Factory.Create<EditContext>(this, SubmitForm));
            // The EditContext argument is ignored; the body reads request directly through
            // RenderFormBody.
            builder.AddAttribute(13, "ChildContent", (RenderFragment<EditContext>)(context => RenderFormBody));
            builder.CloseComponent();
            builder.CloseElement();

            builder.CloseElement();
        }

        /// <summary>
        /// Lays out the validator, every event field in a fixed order, the image gallery, the
        /// add-image button and the submit button; each helper gets its own sequence number because
        /// it opens a region that restarts numbering at 0.
        /// </summary>
        private void RenderFormBody(RenderTreeBuilder builder)
        {
            builder.OpenComponent<DataAnnotationsValidator>(0);
            builder.CloseComponent();

            RenderTextField(builder, 1, "Title_Fa", request.Title_Fa, value => request.Title_Fa = value, () => request.Title_Fa);
            RenderTextField(builder, 2, "Title_En", request.Title_En, value => request.Title_En = value, () => request.Title_En);
            RenderTextField(builder, 3, "Description_Fa", request.Description_Fa, value => request.Description_Fa = value, () => request.Description_Fa);
            RenderTextField(builder, 4, "Description_En", request.Description_En, value => request.Description_En = value, () => request.Description_En);
            RenderTextField(builder, 5, "Link_Fa", request.Link_Fa, value => request.Link_Fa = value, () => request.Link_Fa);
            RenderTextField(builder, 6, "Link_En", request.Link_En, value => request.Link_En = value, () => request.Link_En);
            RenderTextField(builder, 7, "Price_Fa", request.Price_Fa, value => request.Price_Fa = value, () => request.Price_Fa);
            RenderTextField(builder, 8, "Price_En", request.Price_En, value => request.Price_En = value, () => request.Price_En);
            RenderTextField(builder, 9, "Title_En", request.Title_En, value => request.Title_En = value, () => request.Title_En);
            RenderTextField(builder, 10, "LinkTitle_Fa", request.LinkTitle_Fa, value => request.LinkTitle_Fa = value, () => request.LinkTitle_Fa);
            RenderTextField(builder, 11, "LinkTitle_En", request.LinkTitle_En, value => request.LinkTitle_En = value, () => request.LinkTitle_En);
            RenderPriorityField(builder, 12);
            // The Persian content editor takes its language from the localizer, while the English
            // one is fixed to "en".
            RenderEditorField(builder, 13, "Content_Fa", CMSLoc["Lan"].Value, request.Content_Fa, value => request.Content_Fa = value, () => request.Content_Fa);
            RenderEditorField(builder, 14, "Content_En", "en", request.Content_En, value => request.Content_En = value, () => request.Content_En);
            // The two single-image fields use the file-upload helper, which marks its label as
            // required.
            RenderFileField(builder, 15, "EventBg", request.EventBg, value => request.EventBg = value, () => request.EventBg);
            RenderFileField(builder, 16, "EventImage", request.EventImage, value => request.EventImage = value, () => request.EventImage);
            RenderTextField(builder, 17, "LiveShow", request.LiveShow, value => request.LiveShow = value, () => request.LiveShow);
            RenderTextField(builder, 18, "Date_Fa", request.Date_Fa, value => request.Date_Fa = value, () => request.Date_Fa);
            RenderTextField(builder, 19, "Time_Fa", request.Time_Fa, value => request.Time_Fa = value, () => request.Time_Fa);
            RenderTextField(builder, 20, "Date_En", request.Date_En, value => request.Date_En = value, () => request.Date_En);
            RenderTextField(builder, 21, "Time_En", request.Time_En, value => request.Time_En = value, () => request.Time_En);
            // The ForEn select stores the integer 0, 1 or 2 chosen from its options.
            RenderForEnField(builder, 22);

            // Fixed heading that separates the gallery slots from the single-value fields.
            builder.AddMarkupContent(23, "<h5>تصاویر رویداد</h5>\r\n\t\t\t<hr>");

            if (request.EventImages != null)
            {
                // Running counter that gives each upload input a distinct ID: "image1", "image2"
                // and so on, in list order.
                var c = 0;
                foreach (var image in request.EventImages)
                {
                    c++;
                    // Every loop pass emits the same sequence numbers 24 to 35, the usual pattern
                    // for loops; without keys, slots are matched by position when the list grows.
                    builder.OpenElement(24, "div");
                    builder.AddAttribute(25, "class", "form-group");
                    builder.OpenElement(26, "label");
                    builder.AddAttribute(27, "class", LabelCss);
                    builder.AddContent(28, NameLoc["Image"].Value);
                    builder.AddContent(29, " ");
                    builder.AddContent(30, NameLoc["(800 * 800 px)"].Value);
                    builder.CloseElement();
                    builder.OpenComponent<InputFileUpload>(31);
                    builder.AddAttribute(32, "ID", "image" + c.ToString());
                    builder.AddAttribute(33, "PermittedExtensions", ".jpg,.png");
                    builder.AddAttribute(34, "Value", image.fileName);
                    // The foreach variable is fresh on each pass, so every upload writes its
                    // chosen file name into its own slot and not into the last one.
                    builder.AddAttribute(35, "ValueChanged", EventCallback.Factory.Create<string>(this, value => image.fileName = value));
                    builder.CloseComponent();
                    builder.CloseElement();
                }
            }

            // Caps the gallery at ten slots. At 9 slots the button still shows; one click makes 10
            // and the button disappears on the next render.
            if (request.EventImages == null || request.EventImages.Count() < 10)
            {
                builder.OpenElement(36, "div");
                builder.AddAttribute(37, "class", "form-group");
                builder.OpenElement(38, "button");
                builder.AddAttribute(39, "class", "btn btn-success btn-icon");
                builder.AddAttribute(40, "type", "button");
                builder.AddAttribute(41, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, AddImage));
                builder.AddMarkupContent(42, "<i class=\"oi oi-plus\"></i> ");
                builder.AddContent(43, NameLoc["New Record"].Value);
                builder.CloseElement();
                builder.CloseElement();
            }

            builder.OpenElement(44, "div");
            builder.AddAttribute(45, "class", "form-group");
            builder.OpenElement(46, "button");
            // The submit button gains "btn-pulse" while requesting is true, giving visual feedback
            // during the save call.
            builder.AddAttribute(47, "class", "btn btn-hero-success " + (requesting ? "btn-pulse" : null));
            builder.AddAttribute(48, "type", "submit");
            builder.AddContent(49, CMSLoc["Send"].Value);
            builder.CloseElement();
            builder.CloseElement();
        }

        /// <summary>
        /// Renders a label from a localizer key; required only adds a red asterisk and does not
        /// enforce anything.
        /// </summary>
        private void RenderLabel(RenderTreeBuilder builder, string nameKey, bool required)
        {
            builder.OpenElement(0, "label");
            builder.AddAttribute(1, "class", LabelCss);
            if (required)
            {
                builder.AddMarkupContent(2, "<span class=\"text-danger\">*</span> ");
            }
            builder.AddContent(3, NameLoc[nameKey].Value);
            builder.CloseElement();
        }

        /// <summary>
        /// Uses both sequence and sequence + 1, so each caller reserves two numbers; for example,
        /// RenderTextField passes 10 and also takes 11.
        /// </summary>
        private static void RenderValidationMessage<TValue>(RenderTreeBuilder builder, int sequence, Expression<Func<TValue>> field)
        {
            builder.OpenComponent<ValidationMessage<TValue>>(sequence);
            builder.AddAttribute(sequence + 1, "For", field);
            builder.CloseComponent();
        }

        /// <summary>
        /// Standard text input bound two ways: Value shows the current property, the setter writes
        /// edits back, and the expression ties the input and its validation message to that
        /// property.
        /// </summary>
        private void RenderTextField(RenderTreeBuilder builder, int sequence, string nameKey, string value, Action<string> setter, Expression<Func<string>> field)
        {
            // The region lets this helper reuse sequence numbers 0 to 11 on every call without
            // clashing with the other fields.
            builder.OpenRegion(sequence);
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "form-group");
            builder.OpenRegion(2);
            RenderLabel(builder, nameKey, false);
            builder.CloseRegion();
            builder.OpenComponent<InputText>(3);
            builder.AddAttribute(4, "class", InputCss);
            builder.AddAttribute(5, "type", "text");
            builder.AddAttribute(6, "autocomplete", "off");
            builder.AddAttribute(7, "Value", value);
            builder.AddAttribute(8, "ValueChanged", EventCallback.Factory.Create<string>(this, setter));
            builder.AddAttribute(9, "ValueExpression", field);
            builder.CloseComponent();
            RenderValidationMessage(builder, 10, field);
            builder.CloseElement();
            builder.CloseRegion();
        }

        /// <summary>
        /// Same layout as a text field, but with a rich editor whose Id is the field key, so the
        /// Persian and English editors get distinct ids "Content_Fa" and "Content_En".
        /// </summary>
        private void RenderEditorField(RenderTreeBuilder builder, int sequence, string nameKey, string language, string value, Action<string> setter, Expression<Func<string>> field)
        {
            builder.OpenRegion(sequence);
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "form-group");
            builder.OpenRegion(2);
            RenderLabel(builder, nameKey, false);
            builder.CloseRegion();
            builder.OpenComponent<InputCKEditor>(3);
            builder.AddAttribute(4, "Id", nameKey);
            builder.AddAttribute(5, "Lan", language);
            builder.AddAttribute(6, "Value", value);
            builder.AddAttribute(7, "ValueChanged", EventCallback.Factory.Create<string>(this, setter));
            builder.AddAttribute(8, "ValueExpression", field);
            builder.CloseComponent();
            RenderValidationMessage(builder, 9, field);
            builder.CloseElement();
            builder.CloseRegion();
        }

        /// <summary>
        /// Upload field for one image name; it accepts .png and .jpg files, and the expression is
        /// used only by the validation message, since the upload component is not given one.
        /// </summary>
        private void RenderFileField(RenderTreeBuilder builder, int sequence, string nameKey, string value, Action<string> setter, Expression<Func<string>> field)
        {
            builder.OpenRegion(sequence);
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "form-group  fv-plugins-icon-container");
            builder.OpenRegion(2);
            RenderLabel(builder, nameKey, true);
            builder.CloseRegion();
            builder.OpenComponent<InputFileUpload>(3);
            builder.AddAttribute(4, "ID", nameKey);
            builder.AddAttribute(5, "PermittedExtensions", ".png,.jpg");
            builder.AddAttribute(6, "Value", value);
            builder.AddAttribute(7, "ValueChanged", EventCallback.Factory.Create<string>(this, setter));
            builder.CloseComponent();
            RenderValidationMessage(builder, 8, field);
            builder.CloseElement();
            builder.CloseRegion();
        }

        /// <summary>
        /// Number input bound directly to request.Priority, so it reads the model at render time
        /// instead of taking a value parameter like the text helper.
        /// </summary>
        private void RenderPriorityField(RenderTreeBuilder builder, int sequence)
        {
            builder.OpenRegion(sequence);
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "form-group");
            builder.OpenRegion(2);
            RenderLabel(builder, "Priority", false);
            builder.CloseRegion();
            builder.OpenComponent<InputNumber<int>>(3);
            builder.AddAttribute(4, "class", InputCss);
            builder.AddAttribute(5, "type", "text");
            builder.AddAttribute(6, "autocomplete", "off");
            builder.AddAttribute(7, "Value", request.Priority);
            builder.AddAttribute(8, "ValueChanged", EventCallback.Factory.Create<int>(this, value => request.Priority = value));
            // The cast is needed because a lambda has no type of its own when passed as an
            // attribute value.
            builder.AddAttribute(9, "ValueExpression", (Expression<Func<int>>)(() => request.Priority));
            builder.CloseComponent();
            RenderValidationMessage(builder, 10, () => request.Priority);
            builder.CloseElement();
            builder.CloseRegion();
        }

        /// <summary>
        /// Dropdown bound to request.ForEn, with a blank first option followed by options whose
        /// values are 0, 1 and 2.
        /// </summary>
        private void RenderForEnField(RenderTreeBuilder builder, int sequence)
        {
            builder.OpenRegion(sequence);
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "form-group");
            builder.OpenRegion(2);
            RenderLabel(builder, "ForEn", true);
            builder.CloseRegion();
            builder.OpenComponent<InputSelect<int>>(3);
            builder.AddAttribute(4, "class", InputCss);
            builder.AddAttribute(5, "Value", request.ForEn);
            builder.AddAttribute(6, "ValueChanged", EventCallback.Factory.Create<int>(this, value => request.ForEn = value));
            builder.AddAttribute(7, "ValueExpression", (Expression<Func<int>>)(() => request.ForEn));
            builder.AddAttribute(8, "ChildContent", (RenderFragment)(options =>
            {
                // Options are written as raw markup, so their values are parsed into int by
                // InputSelect when one is chosen.
                options.AddMarkupContent(0, "<option></option>");
                options.AddMarkupContent(1, "<option value=\"0\">برای هر دو</option>");
                options.AddMarkupContent(2, "<option value=\"1\"> برای فارسی</option>");
                options.AddMarkupContent(3, "<option value=\"2\"> برای انگلیسی</option>");
            }));
            builder.CloseComponent();
            // Shows any validation error for ForEn under the dropdown, using sequence numbers 9
            // and 10 inside this region.
            RenderValidationMessage(builder, 9, () => request.ForEn);
            builder.CloseElement();
            builder.CloseRegion();
        }

        #endregion Rendering
    }
}

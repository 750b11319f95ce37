/*
 * Admin form that loads one booth by its route Id, lets an operator edit its details, registration
 * state, location and final pricing, and saves the changes through the booth manager.
 * OnInitializedAsync fills the lookup lists, maps the fetched booth into the EditBoothRequest form
 * model, and takes the field, rent-option and variant lists from the booth's type. The markup is
 * built by hand in BuildRenderTree and small render helpers, each wrapped in a region so its
 * sequence numbers can restart at zero. Two embedded ListComponent tables pull invoices and
 * exhibitors through the GetData and GetExhibitorsData callbacks, and the invoice load also
 * records the UserId that ChangeFinalMeter needs before it can ask for a price suggestion. The
 * change handlers update the shared request and lists that the next render reads, and SubmitForm
 * posts the request and navigates away on success.
 */
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.Extensions.Localization;
using Microsoft.JSInterop;
using AutoMapper;
using Blazored.LocalStorage;
using Shared.Requests.Exhibition.Booth;
using Shared.Resources;
using Shared.Responses.Exhibition.Booth;
using Shared.Responses.Exhibition.Common;
using Shared.Wrapper;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Net.Http;
using System.Threading.Tasks;
using Presentation.Client.Components.CrudComponents;
using Presentation.Client.Components.FormInputs;
using Presentation.Client.Infrastructure.Authentication;
using Presentation.Client.Infrastructure.Managers.BootcampRegistration;
using Presentation.Client.Infrastructure.Managers.Booth;
using Presentation.Client.Infrastructure.Managers.Form;
using Presentation.Client.Infrastructure.Managers.Identity.Account;
using Presentation.Client.Infrastructure.Managers.Interceptors;
using Presentation.Client.Infrastructure.Managers.Payment;
using Presentation.Client.Infrastructure.Managers.Preferences;
using Shared.Responses.Exhibition.Payment;

namespace Presentation.Client.Pages.Admin.Booth
{
    /// <summary>
    /// The only route supplies Id as an integer, and the Authorize attribute marks the page for the
    /// router's authorization check.
    /// </summary>
    [Authorize]
    [Route("/booth/edit/{Id:int}")]
    public class AddEdit : ComponentBase
    {
        /// <summary>
        /// Shared CSS for every text, number and select input produced by the render helpers, so a
        /// change here restyles all form controls at once.
        /// </summary>
        private const string InputCss = "form-control form-control-solid h-auto py-7 px-6 rounded-lg form-control-bl";
        private const string LabelCss = "font-size-h6 font-weight-bolder text-dark";
        /// <summary>
        /// Raw HTML put before required labels; it is inserted as markup, not as text. The English
        /// variant differs only by ending in a non-breaking space, and is used for the About_En and
        /// Address_En labels when the booth's Language is "en".
        /// </summary>
        private const string RequiredMark = "<span class=\"text-danger\">*</span> ";
        private const string RequiredMarkEnglish = "<span class=\"text-danger\">*</span>&nbsp;";

        [Inject] private IBootcampRegistrationManager _bootcampRegistrationManager { get; set; }
        [Inject] private IPaymentManager _paymentManager { get; set; }
        [Inject] private IBoothManager _boothManager { get; set; }
        [Inject] private IFormManager _formManager { get; set; }
        [Inject] private Infrastructure.Managers.Identity.Users.IUserManager _userManager { get; set; }
        [Inject] private Infrastructure.Managers.Identity.Roles.IRoleManager _roleManager { get; set; }
        [Inject] private PreferenceManager _preferenceManager { get; set; }
        [Inject] private IHttpInterceptorManager _interceptor { get; set; }
        [Inject] private HttpClient _httpClient { get; set; }
        [Inject] private IAuthorizationService _authorizationService { get; set; }
        [Inject] private BlazorHeroStateProvider _stateProvider { get; set; }
        [Inject] private ILocalStorageService _localStorage { get; set; }
        [Inject] private NavigationManager _navigationManager { get; set; }
        [Inject] private IAccountManager _accountManager { get; set; }
        [Inject] private Infrastructure.Managers.Identity.Authentication.IAuthenticationManager _authenticationManager { get; set; }
        [Inject] private IStringLocalizer<MenuResource> MenuLoc { get; set; }
        [Inject] private IStringLocalizer<ErrorMessageResource> ErrorLoc { get; set; }
        [Inject] private IStringLocalizer<global::Shared.Resources.Exhibition.BoothResource> BoothLoc { get; set; }
        [Inject] private IStringLocalizer<DisplayNameResource> NameLoc { get; set; }
        [Inject] private IStringLocalizer<CMSResource> CMSLoc { get; set; }
        [Inject] private IJSRuntime JS { get; set; }

        /// <summary>
        /// Booth key from the route. Every call to the booth or payment managers that needs it
        /// casts it with (int)Id, which throws if it is null, so those paths assume a value.
        /// </summary>
        [Parameter] public int? Id { get; set; }
        /// <summary>
        /// Set only after the booth fetch succeeds; the exhibitor table and its GetExhibitorsData
        /// callback are set up only when this is true.
        /// </summary>
        public bool boothLoaded = false;
        /// <summary>
        /// Server copy of the booth, used only for the read-only owner block. Edits go into
        /// request, which is the EditForm model and the object sent on submit.
        /// </summary>
        private EditBoothResponse response = new();
        private EditBoothRequest request = new();
        private List<CountryResponse> countries = new();
        private List<ProvinceResponse> provinces = new();
        /// <summary>
        /// First page of up to 100 booth types; option lookups search only these items, so a type
        /// outside that page yields no options.
        /// </summary>
        private PaginatedList<BoothTypeResponse> boothTypes = new();
        private List<BoothFieldResponse> boothfields = new();
        /// <summary>
        /// Rent options of the selected booth type and the variants of the selected option; both
        /// are rebuilt when the type or option changes.
        /// </summary>
        private List<BoothRentOptionResponse> options = new();
        private List<BoothRentOptionVariantResponse> varients = new();
        private List<InterestResponse> interests = new();

        private bool requesting = false;
        /// <summary>
        /// 0 means nothing submitted yet, 1 saved, 2 save failed; only 2 changes the rendering,
        /// showing requestFailedError above the card.
        /// </summary>
        private int requestStatus = 0;
        private string requestFailedError = "";
        /// <summary>
        /// State for the invoice table: item and data are passed to ListComponent, and
        /// listComponent is filled by reference capture so the row template can read the list's
        /// current Data.
        /// </summary>
        private InvoiceResponse item = new InvoiceResponse();
        private PaginatedList<InvoiceResponse> data = new PaginatedList<InvoiceResponse>();
        private ListComponent<InvoiceResponse> listComponent;

        /// <summary>
        /// Same arrangement as the invoice fields, for the exhibitor table.
        /// </summary>
        private ExhibitorResponse exhibitorItem = new ExhibitorResponse();
        private PaginatedList<ExhibitorResponse> exhibitorsData = new PaginatedList<ExhibitorResponse>();
        private ListComponent<ExhibitorResponse> exhibitorsListComponent;

        /// <summary>
        /// Null until ChangeFinalMeter gets a successful suggestion; while it is null the price
        /// breakdown under the final price input is hidden.
        /// </summary>
        private SuggestPriceResponse suggestPrice;
        /// <summary>
        /// Built in OnInitializedAsync from BoothProfile alone and used there once, to map the
        /// fetched booth into request.
        /// </summary>
        private IMapper _mapper;

        /// <summary>
        /// Owner user id, taken from the first invoice in GetData; ChangeFinalMeter skips the price
        /// suggestion while it is still null.
        /// </summary>
        public int? UserId { get; set; }

        /// <summary>
        /// Chooses Persian over English names in the select lists by reading the "Lan" entry of the
        /// CMS resource; any value other than "fa" shows English names.
        /// </summary>
        private bool IsFarsi => (string)CMSLoc["Lan"] == "fa";

        /// <summary>
        /// ListComponent callback. The search, page and sort arguments are ignored: every invoice
        /// of the booth is fetched in one call and shown as a single page, so 3 invoices give
        /// PageNumber 1, PageSize 3 and TotalCount 3.
        /// </summary>
        private async Task GetData(string search, int curPage, int pageSize, string sortDir, string sortColumnName)
        {
            var response = await _paymentManager.GetBoothInvoices((int)Id);
            if (response.Succeeded)
            {
                data.Items = response.Data; data.PageNumber = 1; data.PageSize = response.Data.Count(); data.TotalCount = response.Data.Count();
                if (response.Data != null && response.Data.Any())
                {
                    // The first invoice's UserId is taken as the booth owner's id for later price
                    // suggestions.
                    UserId = response.Data.FirstOrDefault().UserId;
                }
                // The list calls this through a plain Func delegate, not an EventCallback, so this
                // component does not re-render by itself after the data arrives.
                StateHasChanged();
            }
        }
        /// <summary>
        /// Unlike GetData, this passes the list's current page and size to the server and replaces
        /// exhibitorsData with the page it returns; search and sort are not forwarded. A failed
        /// call leaves the previous page in place.
        /// </summary>
        private async Task GetExhibitorsData(string search, int curPage, int pageSize, string sortDir, string sortColumnName)
        {
            var res = await _boothManager.GetExhibitorsByBoothIdAsync(curPage, pageSize, (int)Id);
            if (res.Succeeded)
            {
                exhibitorsData = res.Data;
                StateHasChanged();
            }
        }
        /// <summary>
        /// All lookups load before the booth, because the booth's option and variant lists are
        /// taken from boothTypes. The mapper is created here, before the booth fetch that uses it.
        /// </summary>
        protected override async Task OnInitializedAsync()
        {
            if (Id != null)
            {
                var coutriesResult = await _boothManager.GetCountriesAsync();
                // A failed lookup falls back to an empty list so the select loops have something
                // to iterate; interests are assigned as returned.
                countries = coutriesResult.Data ?? new();

                var provincesResult = await _boothManager.GetProvincesAsync();
                provinces = provincesResult.Data ?? new();

                // Only one page of up to 100 types is requested; every later type lookup in this
                // component searches this page.
                var boothTypesResult = await _boothManager.GetBoothTypesAsync(1, 100);
                boothTypes = boothTypesResult.Data ?? new();

                var interestResult = await _boothManager.GetInterestsAsync();
                interests = interestResult.Data;

                var mapperConfig = new MapperConfiguration(c =>
                {
                    c.AddProfile<Presentation.Client.Infrastructure.Mappings.BoothProfile>();
                });
                _mapper = mapperConfig.CreateMapper();

                // A failed booth fetch leaves request empty and boothLoaded false, so the form
                // shows blank fields and no exhibitor table.
                var boothResult = await _boothManager.GetBoothByIdAsync((int)Id);
                if (boothResult.Succeeded)
                {
                    response = boothResult.Data;
                    // The mapped request gets the scalar fields; the four ids below are copied by
                    // hand because the response exposes them as Country, BoothType, Province and
                    // Field.
                    request = _mapper.Map<EditBoothRequest>(boothResult.Data);
                    boothLoaded = true;
                    request.CountryId = boothResult.Data.Country;
                    request.TypeId = boothResult.Data.BoothType;
                    request.ProvinceId = boothResult.Data.Province;
                    request.BoothFieldId = boothResult.Data.Field;

                    // Fields depend on the type, so they are loaded only after TypeId is known; up
                    // to 100 are fetched.
                    var fieldsResult = await _boothManager.GetFieldsAsync(request.TypeId, 1, 100);
                    boothfields = fieldsResult.Data;

                    // If the booth's type is not in the loaded page, options and varients stay
                    // empty.
                    var booth = boothTypes.Items.Where(r => r.Id == request.TypeId).FirstOrDefault();
                    if (booth != null)
                    {
                        options = booth.Options.ToList();
                        // RentOptionId 0 means no option is chosen, so variants are loaded only
                        // when an option is set.
                        if (request.RentOptionId != 0)
                        {
                            varients = options.Where(r => r.Id == request.RentOptionId).FirstOrDefault().Variants.ToList();
                        }
                    }
                }
            }
            else
            {
                // Without an Id, a form model that still carries an Id is replaced with an empty
                // one so the page shows a blank form.
                if (request.Id != 0)
                {
                    request = new EditBoothRequest();
                    StateHasChanged();
                }
            }
        }
        /// <summary>
        /// Called by the type select. RentOptionId is reset first because options belong to a type;
        /// with 0, the rent-option block, shown only for option 4, disappears. Fields and options
        /// are then reloaded for the new type.
        /// </summary>
        public async Task ChangeBoothType(int value)
        {
            request.RentOptionId = 0;
            request.TypeId = value;
            var fieldsResult = await _boothManager.GetFieldsAsync(request.TypeId, 1, 100);
            boothfields = fieldsResult.Data;
            var booth = boothTypes.Items.Where(r => r.Id == request.TypeId).FirstOrDefault();
            options = booth.Options.ToList();
        }
        /// <summary>
        /// Called by the final meter input. Stores the meter and, once an owner id is known from
        /// the invoices and the meter is not 0, asks the server for a suggested second invoice. On
        /// success the whole suggestion is kept for the breakdown, and FinalPrice is overwritten
        /// with the discounted total before tax, so a price typed earlier is replaced when the
        /// meter changes.
        /// </summary>
        public async Task ChangeFinalMeter(int? value)
        {
            request.FinalMeter = value;
            if (UserId != null && value != 0)
            {
                var suggestResult = await _boothManager.SuggestSecondInvoice(value, UserId);
                if (suggestResult.Succeeded)
                {
                    suggestPrice = suggestResult.Data;
                    request.FinalPrice = suggestPrice.SuggestInvoice.TotalPriceAfterDiscount;
                }
            }
        }
        /// <summary>
        /// Sets the rent option, reloads the type's fields and takes the variants of the chosen
        /// option from the current options list.
        /// </summary>
        public async Task ChangeOption(int value)
        {
            request.RentOptionId = value;
            var fieldsResult = await _boothManager.GetFieldsAsync(request.TypeId, 1, 100);
            boothfields = fieldsResult.Data;
            varients = options.Where(r => r.Id == request.RentOptionId).FirstOrDefault().Variants.ToList();


        }
        /// <summary>
        /// Repeats the blank-form reset after each render when there is no Id; the StateHasChanged
        /// call renders once more with the empty model.
        /// </summary>
        protected override async Task OnAfterRenderAsync(bool firstRender)
        {
            if (Id == null)
            {
                if (request.Id != 0)
                {
                    request = new EditBoothRequest();
                    StateHasChanged();
                }
            }

        }

        /// <summary>
        /// EditForm calls this only after the data-annotation validation passes.
        /// </summary>
        private async Task SubmitForm()
        {
            // A field id of 0 is sent as null, meaning no field chosen.
            if (request.BoothFieldId == 0)
            {
                request.BoothFieldId = null;
            }
            // While requesting is true the submit button carries a pulse class.
            requesting = true;
            if (Id != null)
            {
                // The route Id replaces whatever Id the mapped request carried.
                request.Id = (int)Id;
                var response = await _boothManager.EditBoothAsync(request);
                if (response.Succeeded)
                {
                    requesting = false;

                    requestStatus = 1;
                    // Goes to the booth list without forcing a full page reload.
                    _navigationManager.NavigateTo("/booths/", false, false);
                }
                else
                {
                    requesting = false;

                    requestStatus = 2;
                    // The response title becomes the alert text shown at the top by
                    // BuildRenderTree.
                    requestFailedError = response.Title;
                }
            }
        }

        /// <summary>
        /// Sequence numbers are fixed per source position so the renderer can diff reliably; a
        /// conditional block keeps its numbers whether or not it renders. The owner block appears
        /// only once a booth with an owner has loaded.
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
            // The card title comes from the CMS resource, chosen by whether an Id is present.
            builder.AddContent(7, Id == null ? (string)CMSLoc["CreateTitle"] : (string)CMSLoc["EditTitle"]);
            builder.CloseElement();

            builder.OpenElement(8, "div");
            builder.AddAttribute(9, "class", "card-body");
            if (Id != null && response != null && response.Owner != null)
            {
                builder.OpenElement(10, "div");
                builder.AddAttribute(11, "class", "row");
                RenderOwnerColumn(builder, 12, " نام و نام خانوادگی فارسی", response.Owner.FullName_Fa);
                RenderOwnerColumn(builder, 13, " نام و نام خانوادگی انگلیسی", response.Owner.FullName_En);
                RenderOwnerColumn(builder, 14, " شماره موبایل", response.Owner.PhoneNumber);
                builder.CloseElement();
            }
            builder.AddMarkupContent(15, "<br>");

            builder.OpenComponent<EditForm>(16);
            builder.AddAttribute(17, "Model", request);
            builder.AddAttribute(18, "OnValidSubmit", EventCallback.Factory.Create<EditContext>(this, SubmitForm));
            // The EditContext argument is ignored; each render of the form body calls
            // RenderFormBody, which reads request and the lists directly.
            builder.AddAttribute(19, "ChildContent", (RenderFragment<EditContext>)(context => RenderFormBody));
            builder.CloseComponent();

            builder.CloseElement();
            builder.CloseElement();
        }

        /// <summary>
        /// Lays out the form in a fixed order: validator, optional rent-option block, state row,
        /// location row, invoice and exhibitor tables, then the booth's own fields and the submit
        /// button. The blocks tied to rent option 4, country 1, a loaded type list, or a type with
        /// fields appear only in those cases.
        /// </summary>
        private void RenderFormBody(RenderTreeBuilder builder)
        {
            builder.OpenComponent<DataAnnotationsValidator>(0);
            builder.CloseComponent();

            if (request.RentOptionId == 4)
            {
                RenderRentOptionFields(builder, 1);
            }
            RenderStateRow(builder, 2);
            RenderLocationRow(builder, 3);

            // The invoice table is rendered even before the booth loads; its data comes from
            // GetData once the list asks for it.
            builder.AddMarkupContent(4, "<br><h5>تراکنش های مالی</h5>");
            RenderInvoices(builder, 5);
            builder.AddMarkupContent(6, "<br>");
            // The exhibitor table appears only after a successful booth load.
            if (boothLoaded)
            {
                builder.AddMarkupContent(7, "<h5>غرفه داران</h5>");
                RenderExhibitors(builder, 8);
            }
            builder.AddMarkupContent(9, "<hr>");

            builder.OpenElement(10, "div");
            builder.AddAttribute(11, "class", "form-group  fv-plugins-icon-container");
            RenderLabel(builder, 12, RequiredMark, BoothLoc["Logo"]);
            builder.OpenComponent<InputFileUpload>(13);
            builder.AddAttribute(14, "ID", "Logo");
            builder.AddAttribute(15, "PermittedExtensions", ".png,.jpg");
            builder.AddAttribute(16, "Value", request.Logo);
            // The InputFileUpload component reports the uploaded logo as a string, which is stored
            // in request.Logo; only .png and .jpg are offered.
            builder.AddAttribute(17, "ValueChanged", EventCallback.Factory.Create<string>(this, value => request.Logo = value));
            builder.CloseComponent();
            RenderValidation(builder, 18, () => request.Logo);
            builder.CloseElement();

            RenderTextField<InputText>(builder, 19, RequiredMark, BoothLoc["Name_Fa"], request.Name_Fa, value => request.Name_Fa = value, () => request.Name_Fa);
            RenderTextField<InputText>(builder, 20, RequiredMark, BoothLoc["Name_En"], request.Name_En, value => request.Name_En = value, () => request.Name_En, dir: "ltr");
            RenderTextField<InputText>(builder, 21, RequiredMark, BoothLoc["About_Fa"], request.About_Fa, value => request.About_Fa = value, () => request.About_Fa);
            // About_En gets a required mark only for booths whose Language is "en"; the mark is
            // visual and enforces nothing by itself.
            RenderTextField<InputText>(builder, 22, request.Language == "en" ? RequiredMarkEnglish : null, BoothLoc["About_En"], request.About_En, value => request.About_En = value, () => request.About_En);

            builder.OpenElement(23, "div");
            builder.AddAttribute(24, "class", "row");
            builder.OpenElement(25, "div");
            builder.AddAttribute(26, "class", "col-md-6");
            RenderTextField<InputText>(builder, 27, RequiredMark, BoothLoc["Phone"], request.Phone, value => request.Phone = value, () => request.Phone, dir: "ltr");
            builder.CloseElement();
            builder.OpenElement(28, "div");
            builder.AddAttribute(29, "class", "col-md-6");
            RenderTextField<InputText>(builder, 30, null, BoothLoc["Fax"], request.Fax, value => request.Fax = value, () => request.Fax, dir: "ltr");
            builder.CloseElement();
            builder.CloseElement();

            // The Persian address box is left out when the CMS language is English; the English
            // address is always shown.
            if ((string)CMSLoc["Lan"] != "en")
            {
                RenderTextField<InputTextArea>(builder, 31, RequiredMark, BoothLoc["Address_Fa"], request.Address_Fa, value => request.Address_Fa = value, () => request.Address_Fa);
            }
            RenderTextField<InputTextArea>(builder, 32, request.Language == "en" ? RequiredMarkEnglish : null, BoothLoc["Address_En"], request.Address_En, value => request.Address_En = value, () => request.Address_En, dir: "ltr");

            builder.OpenElement(33, "div");
            builder.AddAttribute(34, "class", "form-group");
            RenderLabel(builder, 35, RequiredMark, NameLoc["CountryId"]);
            // The empty first option lets the select show no country; choosing one sets CountryId,
            // which decides whether the province select below is rendered.
            RenderSelect(builder, 36, request.CountryId, EventCallback.Factory.Create<int?>(this, value => request.CountryId = value), () => request.CountryId, countryList =>
            {
                countryList.AddMarkupContent(0, "<option></option>");
                foreach (var country in countries)
                {
                    countryList.OpenElement(1, "option");
                    countryList.AddAttribute(2, "value", country.Id);
                    countryList.AddContent(3, IsFarsi ? country.Name_Fa : country.Name_En);
                    countryList.CloseElement();
                }
            });
            RenderValidation(builder, 37, () => request.CountryId);
            builder.CloseElement();

            // The province select appears only when CountryId is 1.
            if (request.CountryId == 1)
            {
                builder.OpenElement(38, "div");
                builder.AddAttribute(39, "class", "form-group");
                RenderLabel(builder, 40, RequiredMark, NameLoc["ProvinceId"]);
                RenderSelect(builder, 41, request.ProvinceId, EventCallback.Factory.Create<int?>(this, value => request.ProvinceId = value), () => request.ProvinceId, provinceList =>
                {
                    provinceList.AddMarkupContent(0, "<option></option>");
                    foreach (var province in provinces)
                    {
                        provinceList.OpenElement(1, "option");
                        provinceList.AddAttribute(2, "value", province.Id);
                        provinceList.AddContent(3, IsFarsi ? province.Name_Fa : province.Name_En);
                        provinceList.CloseElement();
                    }
                });
                RenderValidation(builder, 42, () => request.ProvinceId);
                builder.CloseElement();
            }

            builder.OpenElement(43, "div");
            builder.AddAttribute(44, "class", "row");
            builder.OpenElement(45, "div");
            builder.AddAttribute(46, "class", "col-md-6");
            RenderTextField<InputText>(builder, 47, RequiredMark, BoothLoc["WebAddress"], request.WebAddress, value => request.WebAddress = value, () => request.WebAddress, dir: "ltr", placeholder: "www.yourwebsite.com");
            builder.CloseElement();
            builder.OpenElement(48, "div");
            builder.AddAttribute(49, "class", "col-md-6");
            RenderTextField<InputText>(builder, 50, RequiredMark, BoothLoc["Email"], request.Email, value => request.Email = value, () => request.Email, dir: "ltr", placeholder: "youremail@gmail.com");
            builder.CloseElement();
            builder.CloseElement();

            // The type select is bound through ChangeBoothType, so a new type also reloads the
            // fields and options.
            if (boothTypes.Items != null)
            {
                builder.OpenElement(51, "div");
                builder.AddAttribute(52, "class", "form-group");
                RenderLabel(builder, 53, RequiredMark, BoothLoc["TypeId"]);
                RenderSelect(builder, 54, request.TypeId, EventCallback.Factory.Create<int>(this, ChangeBoothType), () => request.TypeId, typeList =>
                {
                    typeList.AddMarkupContent(0, "<option></option>");
                    foreach (var boothType in boothTypes.Items)
                    {
                        typeList.OpenElement(1, "option");
                        typeList.AddAttribute(2, "value", boothType.Id);
                        typeList.AddContent(3, IsFarsi ? boothType.Title_Fa : boothType.Title_En);
                        typeList.CloseElement();
                    }
                });
                RenderValidation(builder, 55, () => request.TypeId);
                builder.CloseElement();
            }

            // The field select needs both a chosen type and at least one field for that type.
            if (request.TypeId != 0 && boothfields.Any())
            {
                builder.OpenElement(56, "div");
                builder.AddAttribute(57, "class", "form-group");
                RenderLabel(builder, 58, RequiredMark, BoothLoc["BoothFieldId"]);
                RenderSelect(builder, 59, request.BoothFieldId, EventCallback.Factory.Create<int?>(this, value => request.BoothFieldId = value), () => request.BoothFieldId, fieldList =>
                {
                    fieldList.AddMarkupContent(0, "<option></option>");
                    foreach (var field in boothfields)
                    {
                        fieldList.OpenElement(1, "option");
                        fieldList.AddAttribute(2, "value", field.Id);
                        fieldList.AddContent(3, IsFarsi ? field.Title_Fa : field.Title_En);
                        fieldList.CloseElement();
                    }
                });
                RenderValidation(builder, 60, () => request.BoothFieldId);
                builder.CloseElement();
            }

            builder.OpenComponent<ValidationSummary>(61);
            builder.CloseComponent();

            builder.OpenElement(62, "div");
            builder.AddAttribute(63, "class", "form-group");
            builder.OpenElement(64, "button");
            // While a save is pending the button gets btn-pulse; otherwise null is appended and
            // the class ends with a trailing space.
            builder.AddAttribute(65, "class", "btn btn-hero-success " + (requesting ? "btn-pulse" : null));
            builder.AddAttribute(66, "type", "submit");
            builder.AddContent(67, (string)CMSLoc["Send"]);
            builder.CloseElement();
            builder.CloseElement();
        }

        /// <summary>
        /// Rendered only for rent option 4. The option select appears when a type is chosen and the
        /// type list exists, and it lists the options of that type. The pavilion question appears
        /// only when the request already has a Variant_Meter value.
        /// </summary>
        private void RenderRentOptionFields(RenderTreeBuilder builder, int sequence)
        {
            builder.OpenRegion(sequence);
            if (request.TypeId != 0 && boothTypes.Items != null)
            {
                builder.OpenElement(0, "div");
                builder.AddAttribute(1, "class", "form-group");
                RenderLabel(builder, 2, RequiredMark, BoothLoc["RentOptionId"]);
                // This select writes RentOptionId directly, so varients keep the values loaded
                // earlier.
                RenderSelect(builder, 3, request.RentOptionId, EventCallback.Factory.Create<int>(this, value => request.RentOptionId = value), () => request.RentOptionId, optionList =>
                {
                    optionList.AddMarkupContent(0, "<option></option>");
                    foreach (var option in options)
                    {
                        optionList.OpenElement(1, "option");
                        optionList.AddAttribute(2, "value", option.Id);
                        optionList.AddContent(3, option.Name_Fa);
                        optionList.CloseElement();
                    }
                });
                RenderValidation(builder, 4, () => request.BoothFieldId);
                builder.CloseElement();
            }

            builder.OpenElement(5, "div");
            builder.AddAttribute(6, "class", "row");

            builder.OpenElement(7, "div");
            builder.AddAttribute(8, "class", "col-md-6");
            builder.OpenElement(9, "div");
            builder.AddAttribute(10, "class", "form-group fv-plugins-icon-container");
            builder.AddMarkupContent(11, RequiredLabelMarkup("متراژ انتخابی کاربر"));
            RenderTextInput<InputText>(builder, 12, request.Variant_MeterName_Fa, value => request.Variant_MeterName_Fa = value, () => request.Variant_MeterName_Fa, dir: "rtl");
            RenderValidation(builder, 13, () => request.Variant_MeterName_Fa);
            builder.CloseElement();
            builder.CloseElement();

            builder.OpenElement(14, "div");
            builder.AddAttribute(15, "class", "col-md-6");
            if (request.Variant_Meter != null)
            {
                builder.OpenElement(16, "div");
                builder.AddAttribute(17, "class", "form-group");
                builder.AddMarkupContent(18, RequiredLabelMarkup(" آیا تمایل به غرفه سازی توسط خود غرفه دار هست؟"));
                // The answer options carry the strings "false" and "true", which the select
                // converts to the nullable bool; the blank option stands for no answer.
                RenderSelect(builder, 19, request.Variant_RequirePavilionBuild, EventCallback.Factory.Create<bool?>(this, value => request.Variant_RequirePavilionBuild = value), () => request.Variant_RequirePavilionBuild, answerList =>
                {
                    answerList.AddMarkupContent(0, "<option></option>");
                    answerList.OpenElement(1, "option");
                    answerList.AddAttribute(2, "value", "false");
                    answerList.AddContent(3, (string)NameLoc["No"]);
                    answerList.CloseElement();
                    answerList.OpenElement(4, "option");
                    answerList.AddAttribute(5, "value", "true");
                    answerList.AddContent(6, (string)NameLoc["Yes"]);
                    answerList.CloseElement();
                });
                RenderValidation(builder, 20, () => request.Variant_RequirePavilionBuild);
                builder.CloseElement();
            }
            builder.CloseElement();

            builder.CloseElement();
            builder.CloseRegion();
        }

        /// <summary>
        /// Registration state select, plus the final meter input for rent option 4, in one row.
        /// </summary>
        private void RenderStateRow(RenderTreeBuilder builder, int sequence)
        {
            builder.OpenRegion(sequence);
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "row");

            builder.OpenElement(2, "div");
            builder.AddAttribute(3, "class", "col-md-6");
            builder.OpenElement(4, "div");
            builder.AddAttribute(5, "class", "form-group");
            builder.AddMarkupContent(6, RequiredLabelMarkup(" وضعیت ثبت نام"));
            RenderSelect(builder, 7, request.State, EventCallback.Factory.Create<byte?>(this, value => request.State = value), () => request.State, stateList =>
            {
                // The stage codes are listed in the order shown, not in numeric order: 0, 101,
                // 102, 103, then 1 to 5. The select converts the chosen value to byte?.
                stateList.AddMarkupContent(0,
                    "<option value=\"0\">ثبت نام اولیه، منتظر تکمیل فرم کتاب</option>" +
                    "<option value=\"101\">فرم کتاب تکمیل شده، منتظر انتخاب جلسه</option>" +
                    "<option value=\"102\">جلسه انتخاب شده. منتظر تایید توسط کارشناس</option>" +
                    "<option value=\"103\">جلسه رد شده است</option>" +
                    "<option value=\"1\">مصاحبه انجام شد، منتظر پرداخت اولیه</option>" +
                    "<option value=\"2\">پیش پرداخت واریز شده . منتظر جا نمایی</option>" +
                    "<option value=\"3\">جا نمایی انجام شده . منتظر پرداخت نهایی</option>" +
                    "<option value=\"4\">پرداخت نهایی انجام شده.منتظر ثبت غرفه داران</option>" +
                    "<option value=\"5\">ویرایش غرفه مجازی</option>");
            });
            RenderValidation(builder, 8, () => request.State);
            builder.CloseElement();
            builder.CloseElement();

            if (request.RentOptionId == 4)
            {
                builder.OpenElement(9, "div");
                builder.AddAttribute(10, "class", "col-md-6");
                builder.OpenElement(11, "div");
                builder.AddAttribute(12, "class", "form-group fv-plugins-icon-container");
                builder.AddMarkupContent(13, RequiredLabelMarkup("متراژ نهایی"));
                // Bound through ChangeFinalMeter so each new meter can refresh the suggested
                // price.
                RenderNumberInput(builder, 14, request.FinalMeter, EventCallback.Factory.Create<int?>(this, ChangeFinalMeter), () => request.FinalMeter);
                RenderValidation(builder, 15, () => request.FinalMeter);
                builder.CloseElement();
                builder.CloseElement();
            }

            builder.CloseElement();
            builder.CloseRegion();
        }

        /// <summary>
        /// Location text input, plus, for rent option 4, the final price input with the suggestion
        /// breakdown.
        /// </summary>
        private void RenderLocationRow(RenderTreeBuilder builder, int sequence)
        {
            builder.OpenRegion(sequence);
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "row");

            builder.OpenElement(2, "div");
            builder.AddAttribute(3, "class", "col-md-6");
            builder.OpenElement(4, "div");
            builder.AddAttribute(5, "class", "form-group fv-plugins-icon-container");
            builder.AddMarkupContent(6, RequiredLabelMarkup("شماره جانمایی غرفه "));
            RenderTextInput<InputText>(builder, 7, request.Location, value => request.Location = value, () => request.Location);
            RenderValidation(builder, 8, () => request.Location);
            builder.CloseElement();
            builder.CloseElement();

            if (request.RentOptionId == 4)
            {
                builder.OpenElement(9, "div");
                builder.AddAttribute(10, "class", "col-md-6");
                builder.OpenElement(11, "div");
                builder.AddAttribute(12, "class", "form-group fv-plugins-icon-container");
                builder.AddMarkupContent(13, RequiredLabelMarkup("قیمت تمام شده به ریال "));
                // FinalPrice may already have been filled by ChangeFinalMeter; typing here
                // replaces that suggested value.
                RenderNumberInput(builder, 14, request.FinalPrice, EventCallback.Factory.Create<double?>(this, value => request.FinalPrice = value), () => request.FinalPrice);
                RenderValidation(builder, 15, () => request.FinalPrice);
                // The breakdown is shown after a successful suggestion; RenderPriceLine prints the
                // amounts without formatting, unlike the N0 formatting in the invoice table.
                if (suggestPrice != null)
                {
                    builder.AddMarkupContent(16, "<br>");
                    RenderPriceLine(builder, 17, "قیمت هر متر غرفه : ", suggestPrice.PricePerMeter);
                    RenderPriceLine(builder, 18, "قیمت کل غرفه بدون مالیات و بدون تخفیف : ", suggestPrice.PriceFullMeter);
                    RenderPriceLine(builder, 19, "مبلغ مالیات : ", suggestPrice.SuggestInvoice.TotalTax);
                    RenderPriceLine(builder, 20, "قیمت نهایی بدون اعمال تخفیف : ", suggestPrice.SuggestInvoice.TotalPriceNoDiscount);
                    RenderPriceLine(builder, 21, "مبلغ تخفیف : ", suggestPrice.SuggestInvoice.TotalDiscount);
                    RenderPriceLine(builder, 22, "قیمت نهایی بعد از کسر تخفیف : ", suggestPrice.SuggestInvoice.TotalPriceAfterDiscount);
                    RenderPriceLine(builder, 23, "قیمت نهایی بعد از تخفیف و مالیات : ", suggestPrice.SuggestInvoice.TotalPriceAfterDiscountAndTax);
                }
                builder.CloseElement();
                builder.CloseElement();
            }

            builder.CloseElement();
            builder.CloseRegion();
        }

        /// <summary>
        /// Invoice table inside ListComponent. data and GetData feed the list; the row template
        /// reads listComponent.Data through the captured reference and renders nothing while that
        /// Data is null.
        /// </summary>
        private void RenderInvoices(RenderTreeBuilder builder, int sequence)
        {
            builder.OpenRegion(sequence);
            builder.OpenComponent<ListComponent<InvoiceResponse>>(0);
            builder.AddAttribute(1, "ShowCreate", false);
            builder.AddAttribute(2, "Item", item);
            builder.AddAttribute(3, "Data", data);
            builder.AddAttribute(4, "GetData", new Func<string, int, int, string, string, Task>(GetData));
            builder.AddAttribute(5, "TableHeader", (RenderFragment)(header =>
            {
                header.OpenElement(0, "tr");
                // One header cell per localized key, in the same order as the row cells below.
                foreach (var key in new[] { "Id", "Title", "TotalPriceAfterDiscountAndTax", "DiscountCode", "PaymentDate", "PaidDate", "PaymentStatus" })
                {
                    header.OpenElement(1, "th");
                    header.AddContent(2, (string)NameLoc[key]);
                    header.CloseElement();
                }
                header.CloseElement();
            }));
            builder.AddAttribute(6, "RowTemplate", (RenderFragment)(rows =>
            {
                if (listComponent.Data == null)
                {
                    return;
                }
                foreach (var invoice in listComponent.Data.Items)
                {
                    rows.OpenElement(0, "tr");

                    rows.OpenElement(1, "td");
                    rows.AddContent(2, invoice.Id);
                    rows.CloseElement();

                    rows.OpenElement(3, "td");
                    rows.AddContent(4, invoice.Title);
                    rows.CloseElement();

                    rows.OpenElement(5, "td");
                    // N0 adds group separators and drops decimals, so 1234567.0 becomes 1,234,567
                    // in a culture that uses commas.
                    rows.AddContent(6, string.Format("{0:N0}", invoice.TotalPriceAfterDiscountAndTax));
                    rows.AddMarkupContent(7, " ریال");
                    rows.CloseElement();

                    rows.OpenElement(8, "td");
                    var discountCode = "-";
                    // Only the first invoice item's discount code is shown; an invoice with no
                    // items or no code shows a dash.
                    var discount = invoice.Items.FirstOrDefault()?.DiscountCode;
                    if (discount != null)
                    {
                        discountCode = discount.Code;
                    }
                    rows.AddContent(9, discountCode);
                    rows.CloseElement();

                    rows.OpenElement(10, "td");
                    rows.AddContent(11, invoice.CreateDate);
                    rows.CloseElement();

                    rows.OpenElement(12, "td");
                    // The date is boxed to object so both branches of the conditional have the
                    // same type.
                    rows.AddContent(13, invoice.PaidDate.HasValue ? (object)invoice.PaidDate.Value : "هنوز پرداخت نشده");
                    rows.CloseElement();

                    rows.OpenElement(14, "td");
                    // Pending and Failed render the same danger markup, Paid renders success
                    // markup, and any other status leaves the cell empty. Each branch has its own
                    // sequence number because each is a separate source position.
                    if (invoice.StatusId == InvoiceStatuses.Pending)
                    {
                        rows.AddMarkupContent(15, "<div class=\"btn btn-danger\">نا موفق</div>");
                    }
                    if (invoice.StatusId == InvoiceStatuses.Failed)
                    {
                        rows.AddMarkupContent(16, "<div class=\"btn btn-danger\">نا موفق</div>");
                    }
                    if (invoice.StatusId == InvoiceStatuses.Paid)
                    {
                        rows.AddMarkupContent(17, "<div class=\"btn btn-success\">موفق</div>");
                    }
                    rows.CloseElement();

                    rows.CloseElement();
                }
            }));
            // Stores the list instance once it is created, so the row template above can reach it.
            builder.AddComponentReferenceCapture(7, component => listComponent = (ListComponent<InvoiceResponse>)component);
            builder.CloseComponent();
            builder.CloseRegion();
        }

        /// <summary>
        /// Exhibitor table built like the invoice table but paged through GetExhibitorsData; it has
        /// no status or price columns.
        /// </summary>
        private void RenderExhibitors(RenderTreeBuilder builder, int sequence)
        {
            builder.OpenRegion(sequence);
            builder.OpenComponent<ListComponent<ExhibitorResponse>>(0);
            builder.AddAttribute(1, "ShowCreate", false);
            builder.AddAttribute(2, "Item", exhibitorItem);
            builder.AddAttribute(3, "Data", exhibitorsData);
            builder.AddAttribute(4, "GetData", new Func<string, int, int, string, string, Task>(GetExhibitorsData));
            builder.AddAttribute(5, "TableHeader", (RenderFragment)(header =>
            {
                header.OpenElement(0, "tr");
                header.OpenElement(1, "th");
                header.AddContent(2, (string)NameLoc["Id"]);
                header.CloseElement();
                header.AddMarkupContent(3, "<th>تصویر</th>");
                header.OpenElement(4, "th");
                header.AddContent(5, (string)NameLoc["Fullname_En"]);
                header.CloseElement();
                header.OpenElement(6, "th");
                header.AddContent(7, (string)NameLoc["Fullname_Fa"]);
                header.CloseElement();
                header.CloseElement();
            }));
            builder.AddAttribute(6, "RowTemplate", (RenderFragment)(rows =>
            {
                // Nothing is rendered until the captured list holds data.
                if (exhibitorsListComponent.Data == null)
                {
                    return;
                }
                foreach (var exhibitor in exhibitorsListComponent.Data.Items)
                {
                    rows.OpenElement(0, "tr");

                    rows.OpenElement(1, "td");
                    rows.AddContent(2, exhibitor.Id);
                    rows.CloseElement();

                    rows.OpenElement(3, "td");
                    rows.OpenElement(4, "img");
                    // Avatar is treated as a path relative to the core API base URL and appended
                    // to it.
                    rows.AddAttribute(5, "src", Presentation.Client.Infrastructure.Routes.Url.CoreApi + exhibitor.Avatar);
                    rows.AddAttribute(6, "style", "width:100%;border-radius:5px; max-width:250px;");
                    rows.CloseElement();
                    rows.CloseElement();

                    rows.OpenElement(7, "td");
                    rows.AddContent(8, exhibitor.FullName_En);
                    rows.CloseElement();

                    rows.OpenElement(9, "td");
                    rows.AddContent(10, exhibitor.FullName_Fa);
                    rows.CloseElement();

                    rows.CloseElement();
                }
            }));
            builder.AddComponentReferenceCapture(7, component => exhibitorsListComponent = (ListComponent<ExhibitorResponse>)component);
            builder.CloseComponent();
            builder.CloseRegion();
        }

        /// <summary>
        /// Builds a required label as raw HTML, with the caption joined in unescaped.
        /// </summary>
        private static string RequiredLabelMarkup(string caption)
        {
            return "<label class=\"" + LabelCss + "\">" + RequiredMark + caption + "</label>";
        }

        /// <summary>
        /// The caption goes in as markup, while the value is added as text content and so is
        /// encoded.
        /// </summary>
        private static void RenderOwnerColumn(RenderTreeBuilder builder, int sequence, string caption, string value)
        {
            builder.OpenRegion(sequence);
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "col-md-4");
            builder.AddMarkupContent(2, "<label class=\"" + LabelCss + "\">" + caption + "</label><br>");
            builder.OpenElement(3, "p");
            builder.AddAttribute(4, "style", "font-weight:bold");
            builder.AddContent(5, value);
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseRegion();
        }

        /// <summary>
        /// amount is added as content, so it appears in its default string form with no digit
        /// grouping.
        /// </summary>
        private static void RenderPriceLine(RenderTreeBuilder builder, int sequence, string caption, object amount)
        {
            builder.OpenRegion(sequence);
            builder.OpenElement(0, "p");
            builder.AddMarkupContent(1, caption);
            builder.AddContent(2, amount);
            builder.AddMarkupContent(3, " ریال");
            builder.CloseElement();
            builder.CloseRegion();
        }

        /// <summary>
        /// A null prefix gives a plain label; the text is always added as encoded content.
        /// </summary>
        private static void RenderLabel(RenderTreeBuilder builder, int sequence, string prefixMarkup, string text)
        {
            builder.OpenRegion(sequence);
            builder.OpenElement(0, "label");
            builder.AddAttribute(1, "class", LabelCss);
            if (prefixMarkup != null)
            {
                builder.AddMarkupContent(2, prefixMarkup);
            }
            builder.AddContent(3, text);
            builder.CloseElement();
            builder.CloseRegion();
        }

        /// <summary>
        /// The same expression must be passed here and as the input's ValueExpression, because the
        /// message finds its errors by that field.
        /// </summary>
        private static void RenderValidation<TValue>(RenderTreeBuilder builder, int sequence, Expression<Func<TValue>> field)
        {
            builder.OpenRegion(sequence);
            builder.OpenComponent<ValidationMessage<TValue>>(0);
            builder.AddAttribute(1, "For", field);
            builder.CloseComponent();
            builder.CloseRegion();
        }

        /// <summary>
        /// Label, input and validation message in one form group; every field rendered through here
        /// gets name="username" on its input.
        /// </summary>
        private void RenderTextField<TInput>(RenderTreeBuilder builder, int sequence, string labelPrefix, string labelText, string value, Action<string> setValue, Expression<Func<string>> valueExpression, string dir = null, string placeholder = null)
            where TInput : InputBase<string>
        {
            builder.OpenRegion(sequence);
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "form-group fv-plugins-icon-container");
            RenderLabel(builder, 2, labelPrefix, labelText);
            RenderTextInput<TInput>(builder, 3, value, setValue, valueExpression, dir, "username", placeholder);
            RenderValidation(builder, 4, valueExpression);
            builder.CloseElement();
            builder.CloseRegion();
        }

        /// <summary>
        /// The optional attributes keep fixed sequence numbers whether or not they are added.
        /// Value, ValueChanged and ValueExpression together give two-way binding, and InputBase
        /// needs ValueExpression to identify the field for validation.
        /// </summary>
        private void RenderTextInput<TInput>(RenderTreeBuilder builder, int sequence, string value, Action<string> setValue, Expression<Func<string>> valueExpression, string dir = null, string name = null, string placeholder = null)
            where TInput : InputBase<string>
        {
            builder.OpenRegion(sequence);
            builder.OpenComponent<TInput>(0);
            if (dir != null)
            {
                builder.AddAttribute(1, "dir", dir);
            }
            if (placeholder != null)
            {
                builder.AddAttribute(2, "placeholder", placeholder);
            }
            builder.AddAttribute(3, "class", InputCss);
            builder.AddAttribute(4, "type", "text");
            if (name != null)
            {
                builder.AddAttribute(5, "name", name);
            }
            builder.AddAttribute(6, "autocomplete", "off");
            builder.AddAttribute(7, "Value", value);
            builder.AddAttribute(8, "ValueChanged", EventCallback.Factory.Create<string>(this, setValue));
            builder.AddAttribute(9, "ValueExpression", valueExpression);
            builder.CloseComponent();
            builder.CloseRegion();
        }

        /// <summary>
        /// Generic select: InputSelect converts the chosen option's string into TValue, so the same
        /// helper serves the int, int?, byte? and bool? fields. optionList supplies the option
        /// elements.
        /// </summary>
        private static void RenderSelect<TValue>(RenderTreeBuilder builder, int sequence, TValue value, EventCallback<TValue> valueChanged, Expression<Func<TValue>> valueExpression, RenderFragment optionList)
        {
            builder.OpenRegion(sequence);
            builder.OpenComponent<InputSelect<TValue>>(0);
            builder.AddAttribute(1, "class", InputCss);
            builder.AddAttribute(2, "Value", value);
            builder.AddAttribute(3, "ValueChanged", valueChanged);
            builder.AddAttribute(4, "ValueExpression", valueExpression);
            builder.AddAttribute(5, "ChildContent", optionList);
            builder.CloseComponent();
            builder.CloseRegion();
        }

        /// <summary>
        /// Numeric input bound the same way; InputNumber parses the typed text into TValue, which
        /// is int? for meters and double? for prices.
        /// </summary>
        private static void RenderNumberInput<TValue>(RenderTreeBuilder builder, int sequence, TValue value, EventCallback<TValue> valueChanged, Expression<Func<TValue>> valueExpression)
        {
            builder.OpenRegion(sequence);
            builder.OpenComponent<InputNumber<TValue>>(0);
            builder.AddAttribute(1, "class", InputCss);
            builder.AddAttribute(2, "type", "text");
            builder.AddAttribute(3, "autocomplete", "off");
            builder.AddAttribute(4, "Value", value);
            builder.AddAttribute(5, "ValueChanged", valueChanged);
            builder.AddAttribute(6, "ValueExpression", valueExpression);
            builder.CloseComponent();
            builder.CloseRegion();
        }
    }
}

/*
 * Loads one invoice by its route id through the payment manager and draws it by hand as a
 * right-to-left, printable table. The same page also offers a discount-code form and a
 * bank-payment button. OnInitializedAsync fills the invoice field, and BuildRenderTree,
 * BuildInvoice, BuildPaymentForm and BuildDiscountInput then read it on every render.
 * SetDiscountCode and RedirectToBank both read invoice.Id, so they depend on that load having
 * succeeded first. The bank is handed a return address on this same page, and the status segment
 * of that address becomes PaymentStatus, which chooses the success or failure banner. State shared
 * between handlers and rendering lives in a few fields: invoice, requesting, requestFailedError
 * and DiscountCodeStatus.
 */
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.Extensions.Localization;
using Presentation.Client.Helpers;
using Presentation.Client.Infrastructure.Authentication;
using Presentation.Client.Infrastructure.Managers.BootcampRegistration;
using Presentation.Client.Infrastructure.Managers.Booth;
using Presentation.Client.Infrastructure.Managers.Form;
using Presentation.Client.Infrastructure.Managers.Identity.Account;
using Presentation.Client.Infrastructure.Managers.Identity.Authentication;
using Presentation.Client.Infrastructure.Managers.Identity.Roles;
using Presentation.Client.Infrastructure.Managers.Identity.Users;
using Presentation.Client.Infrastructure.Managers.Interceptors;
using Presentation.Client.Infrastructure.Managers.Payment;
using Presentation.Client.Infrastructure.Managers.Preferences;
using Presentation.Client.Shared;
using System;
using System.Linq.Expressions;
using System.Net.Http;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using Toolbelt.Blazor;
using Blazored.LocalStorage;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.JSInterop;
using Shared.Constants.Role;
using Shared.Requests.Exhibition.Booth;
using Shared.Requests.Exhibition.Payment;
using Shared.Requests.Identity;
using Shared.Resources;

using Shared.Resources.Exhibition;
using Shared.Responses.Exhibition.Payment;
using Shared.Wrapper;

namespace Presentation.Client.Pages.Invoice
{
    /// <summary>
    /// The bare route shows an invoice. The two longer routes are the return addresses built in
    /// RedirectToBank. Because the status segment is constrained to int, a return whose status is
    /// not an integer matches none of these routes.
    /// </summary>
    [Microsoft.AspNetCore.Components.Route("/invoice/{invoiceId:int}")]
    [Microsoft.AspNetCore.Components.Route("/invoice/{invoiceId:int}/payment/{paymentStatus:int}")]
    [Microsoft.AspNetCore.Components.Route("/invoice/{invoiceId:int}/payment/{paymentStatus:int}/{refNumber}")]
    [Microsoft.AspNetCore.Components.Layout(typeof(EmptyLayout))]
    [Microsoft.AspNetCore.Authorization.Authorize]

    public class Invoice : ComponentBase
    {
        /// <summary>
        /// Bound from the route segment; it is also copied into the bank return address so the user
        /// lands back on this same invoice.
        /// </summary>
        [Microsoft.AspNetCore.Components.Parameter] public int InvoiceId { get; set; }
        [Microsoft.AspNetCore.Components.Inject] IBootcampRegistrationManager _bootcampRegistrationManager { get; set; }
        [Microsoft.AspNetCore.Components.Inject] IPaymentManager _paymentManager { get; set; }
        [Microsoft.AspNetCore.Components.Inject] IBoothManager _boothManager { get; set; }
        [Microsoft.AspNetCore.Components.Inject] IFormManager _formManager { get; set; }
        [Microsoft.AspNetCore.Components.Inject] IUserManager _userManager { get; set; }
        [Microsoft.AspNetCore.Components.Inject] IRoleManager _roleManager { get; set; }
        [Microsoft.AspNetCore.Components.Inject] PreferenceManager _preferenceManager { get; set; }
        [Microsoft.AspNetCore.Components.Inject] IHttpInterceptorManager _interceptor { get; set; }
        [Microsoft.AspNetCore.Components.Inject] HttpClient _httpClient { get; set; }
        [Microsoft.AspNetCore.Components.Inject] IAuthorizationService _authorizationService { get; set; }
        [Microsoft.AspNetCore.Components.Inject] BlazorHeroStateProvider _stateProvider { get; set; }
        [Microsoft.AspNetCore.Components.Inject] ILocalStorageService _localStorage { get; set; }
        [Microsoft.AspNetCore.Components.Inject] NavigationManager _navigationManager { get; set; }
        [Microsoft.AspNetCore.Components.Inject] IAccountManager _accountManager { get; set; }
        [Microsoft.AspNetCore.Components.Inject] IAuthenticationManager _authenticationManager { get; set; }
        [Microsoft.AspNetCore.Components.Inject] private Microsoft.Extensions.Localization.IStringLocalizer<global::Shared.Resources.MenuResource> MenuLoc { get; set; }
        [Microsoft.AspNetCore.Components.Inject] private Microsoft.Extensions.Localization.IStringLocalizer<global::Shared.Resources.ErrorMessageResource> ErrorLoc { get; set; }
        [Microsoft.AspNetCore.Components.Inject] private Microsoft.Extensions.Localization.IStringLocalizer<global::Shared.Resources.Exhibition.BoothResource> BoothLoc { get; set; }
        [Microsoft.AspNetCore.Components.Inject] private Microsoft.Extensions.Localization.IStringLocalizer<global::Shared.Resources.DisplayNameResource> NameLoc { get; set; }

        [Microsoft.AspNetCore.Components.Inject] private Microsoft.Extensions.Localization.IStringLocalizer<CMSResource> CMSLoc { get; set; }

        /// <summary>
        /// Used only by Print to call a page-level script function.
        /// </summary>
        [Microsoft.AspNetCore.Components.Inject] private Microsoft.JSInterop.IJSRuntime JS { get; set; }
        /// <summary>
        /// Stays null until GetInvoiceByIdAsync succeeds. Rendering skips the table while it is
        /// null, but both handlers dereference it without a check.
        /// </summary>
        private global::Shared.Responses.Exhibition.Payment.InvoiceResponse invoice { get; set; }
        /// <summary>
        /// Drives only the btn-pulse class on the pay button. It is set during both the discount
        /// request and the bank request.
        /// </summary>
        private bool requesting;
        private int requestStatus;
        /// <summary>
        /// When non-null, BuildRenderTree shows it in a danger alert. It holds the Title of the
        /// last failed load or bank request.
        /// </summary>
        private string requestFailedError;
        /// <summary>
        /// Compared with "fa" in BuildInvoice. The payment form is rendered only when the localized
        /// "Lan" entry equals that value.
        /// </summary>
        public string lan { get; set; }
        /// <summary>
        /// Set to true before the invoice fetch is awaited. The first render therefore skips the
        /// spinner and shows only the container, with its alerts, until the invoice arrives.
        /// </summary>
        public bool loaded { get; set; }
        /// <summary>
        /// Null on the bare route. 0 shows the payment-failed alert, 1 shows the payment-successful
        /// alert, and any other value shows neither.
        /// </summary>
        [Microsoft.AspNetCore.Components.Parameter] public int? PaymentStatus { get; set; }
        [Microsoft.AspNetCore.Components.Parameter] public string RefNumber { get; set; }
        /// <summary>
        /// 0 means no attempt yet, 1 means the code was accepted, and 2 means it was rejected or
        /// the call failed. BuildPaymentForm turns the value into the matching alert.
        /// </summary>
        public int DiscountCodeStatus { get; set; }
        /// <summary>
        /// A single instance serves as the EditForm model across renders. The input binds to its
        /// OffCode, and SetDiscountCode sends that value.
        /// </summary>
        private SetDiscountCodeRequest setDiscountCodeRequest = new SetDiscountCodeRequest();

        /// <summary>
        /// Runs as the EditForm's OnValidSubmit. The call can fail at the transport level
        /// (Succeeded false) or at the business level (Data.IsSuccess false). Both failures end in
        /// status 2, so the user sees the same rejection alert either way.
        /// </summary>
        private async Task SetDiscountCode()
        {
            requesting = true;
            var response = await _paymentManager.SetDiscountCodeAsync(invoice.Id, setDiscountCodeRequest.OffCode);

            if (response.Succeeded)
            {
                if (response.Data.IsSuccess)
                {
                    requesting = false;
                    DiscountCodeStatus = 1;
                    // Replaces the whole invoice with the one returned by the server, so the table
                    // re-renders with the recalculated discount, tax and totals.
                    invoice = response.Data.Invoice;
                }
                else
                {
                    requesting = false;
                    DiscountCodeStatus = 2;
                }
            }
            else
            {
                requesting = false;
                DiscountCodeStatus = 2;
            }
        }

        /// <summary>
        /// Takes the language flag before fetching, so BuildInvoice can decide on the payment form
        /// as soon as the invoice is present. On failure, invoice stays null and the response Title
        /// is shown as an error alert.
        /// </summary>
        protected override async System.Threading.Tasks.Task OnInitializedAsync()
        {
            lan = CMSLoc["Lan"];

            loaded = true;
            var response = await _paymentManager.GetInvoiceByIdAsync(InvoiceId);

            if (response.Succeeded)
            {
                invoice = response.Data;
                requesting = false;
            }
            else
            {
                requesting = false;
                requestStatus = 2;
                requestFailedError = response.Title;
            }
        }
        /// <summary>
        /// Awaits a global script function named "Print". If the page defines no such function, the
        /// interop call throws. What gets printed is shaped by PrintStyle's print rules.
        /// </summary>
        private async Task Print()
        {
            await JS.InvokeVoidAsync("Print");
        }

        /// <summary>
        /// Asks the payment manager for a gateway URL and then leaves the app. Only the first piece
        /// of the address is an interpolated string. The rest are plain literals, so
        /// "{{isSuccess}}" and "{{bankResponseId}}" reach the manager with their doubled braces
        /// exactly as written.
        /// </summary>
        private async Task RedirectToBank()
        {
            requesting = true;
            // For InvoiceId 42 the return address is BaseUri followed by
            // "invoice/42/payment/{{isSuccess}}/{{bankResponseId}}". BaseUri ends with a slash,
            // which is why "invoice/" has none in front of it.
            var response = await _paymentManager.GetBankUrlAsync($"{_navigationManager.BaseUri}" + "invoice/" + InvoiceId.ToString() + "/payment/{{isSuccess}}/{{bankResponseId}}", invoice.Id);

            if (response.Succeeded)
            {
                // forceLoad true performs a full browser navigation away from the app. The
                // assignments after it still run, but they do not affect this page once it
                // unloads.
                _navigationManager.NavigateTo(response.Data.BankUrl, true);
                requesting = false;
                requestStatus = 1;
            }
            else
            {
                requesting = false;
                requestStatus = 2;
                requestFailedError = response.Title;
            }
        }

        /// <summary>
        /// Emitted on every render, including the spinner path. When printing, it widens the
        /// container, hides buttons and the #payment card, and asks for landscape pages.
        /// </summary>
        private const string PrintStyle =
            "<style>body { background-color: #fff; } " +
            "@media print { .container { max-width: 100%; width: 100%; } .btn { display: none; } " +
            ".table-responsive { overflow-x: inherit; } #payment { display: none !important; } " +
            "@page { size: landscape } }</style>";

        /// <summary>
        /// Shared inline styles for table cells. The Wrap variants allow line breaks in long
        /// headers, while the others keep the text on one line.
        /// </summary>
        private const string PlainCellStyle = " text-align:center; vertical-align:middle; white-space:nowrap";
        private const string BorderedCellStyle = " windowtext windowtext currentcolor;  text-align:center; vertical-align:middle; white-space:nowrap";
        private const string BorderedWrapCellStyle = " windowtext windowtext currentcolor;  text-align:center; vertical-align:middle; white-space:normal; ";
        private const string WrapCellStyle = " text-align:center; vertical-align:middle; white-space:normal; ";
        private const string RightCellStyle = " text-align:right; vertical-align:middle; white-space:nowrap";

        /// <summary>
        /// Built once when the type is initialized, which is why MarkupCell is static. These are
        /// fixed seller-detail rows and the column-header row. The text contains raw entities and
        /// &lt;br&gt;, so it goes in as markup rather than as encoded text.
        /// </summary>
        private static readonly string StaticRows =
            "<tr style=\"background-color:#eee;\">" +
            MarkupCell("17", " windowtext currentcolor; height:22.2pt; text-align:center; vertical-align:middle; white-space:nowrap; ", "مشخصات فروشنده&nbsp;") +
            "</tr><tr>" +
            MarkupCell("9", " windowtext currentcolor currentcolor; " + RightCellStyle, "نام شخص حقیقی/ حقوقی :&nbsp; شرکت نمونه") +
            MarkupCell("3", " currentcolor currentcolor; " + RightCellStyle, "شماره اقتصادی : 000000000000") +
            MarkupCell("5", " currentcolor currentcolor; " + RightCellStyle, "شماره ثبت : 00000") +
            "</tr><tr>" +
            MarkupCell("2", " windowtext currentcolor currentcolor; " + RightCellStyle, "نشانی کامل :") +
            MarkupCell("3", RightCellStyle, "استان&nbsp; نمونه") +
            MarkupCell("4", RightCellStyle, "شهرستان : نمونه") +
            MarkupCell("3", RightCellStyle, "کدپستی 10رقمی : 0000000000") +
            MarkupCell("5", RightCellStyle, "شهر : نمونه") +
            "</tr><tr>" +
            MarkupCell("9", " windowtext windowtext currentcolor; " + RightCellStyle, "نشانی : خیابان نمونه، پلاک 1") +
            MarkupCell("3", " currentcolor windowtext; " + RightCellStyle, "شناسه ملی: 00000000000") +
            MarkupCell("5", " currentcolor windowtext; " + RightCellStyle, "تلفن / نمابر : 00000000") +
            "</tr><tr style=\"background-color:#eee;\">" +
            MarkupCell("17", " windowtext windowtext currentcolor; height:27.75pt; text-align:center; vertical-align:middle; white-space:nowrap", "مشخصات کالا یا&nbsp; خدمات مورد معـامله") +
            "</tr><tr>" +
            MarkupCell(null, PlainCellStyle, "ردیف") +
            MarkupCell("4", BorderedCellStyle, "شرح کالا یا خدمت") +
            MarkupCell(null, WrapCellStyle, "تعداد/<br>مقدار") +
            MarkupCell(null, WrapCellStyle, "مبلغ واحد(ریال)") +
            MarkupCell("2", BorderedWrapCellStyle, "مبلغ کل(ریال)") +
            MarkupCell(null, PlainCellStyle, "مبلغ تخفیف") +
            MarkupCell(null, WrapCellStyle, "مبلغ کل پس از تخفیف(ریال)") +
            MarkupCell("2", BorderedWrapCellStyle, "جمع مالیات و عوارض(ریال)") +
            MarkupCell("3", BorderedWrapCellStyle, "جمع مبلغ کل بعلاوه جمع مالیات و عوارض(ریال)") +
            "</tr>";

        /// <summary>
        /// Sequence numbers are fixed per branch, so the diff can match frames across renders
        /// whichever alerts appear. BuildInvoice is wrapped in region 9 so that it can number its
        /// frames from 0.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.AddMarkupContent(0, "<link rel=\"stylesheet\" href=\"/css/invoice.css\">");
            builder.AddMarkupContent(1, PrintStyle);
            if (!loaded)
            {
                builder.AddMarkupContent(2, "<br><br><h4 class=\"text-center\"><i class=\"fa fa-spinner fa-spin \"></i></h4>");
                return;
            }
            builder.AddMarkupContent(3, "<br>");
            builder.OpenElement(4, "div");
            builder.AddAttribute(5, "class", "container");
            // These alerts are independent checks. A failed-payment return and a load error can
            // both appear, stacked in this order.
            if (PaymentStatus == 0)
            {
                AddAlert(builder, 6, "alert alert-danger", ErrorLoc["PaymentFailed"]);
            }
            if (requestFailedError != null)
            {
                AddAlert(builder, 7, "alert alert-danger", requestFailedError);
            }
            if (PaymentStatus == 1)
            {
                AddAlert(builder, 8, "alert alert-success", ErrorLoc["PaymentSuccessful"]);
            }
            if (invoice != null)
            {
                builder.OpenRegion(9);
                BuildInvoice(builder);
                builder.CloseRegion();
            }
            builder.CloseElement();
        }

        /// <summary>
        /// Lays out a header row, the table, a single item row, a totals row and, for unpaid
        /// invoices only, the payment card. Runtime values go through AddContent or AddCell, so
        /// they are text-encoded rather than inserted as markup.
        /// </summary>
        private void BuildInvoice(RenderTreeBuilder builder)
        {
            builder.AddMarkupContent(0, "<br><br>");
            builder.OpenElement(1, "div");
            builder.AddAttribute(2, "class", "row");

            builder.OpenElement(3, "div");
            builder.AddAttribute(4, "class", "col-4 text-right");
            builder.OpenElement(5, "h6");
            builder.OpenElement(6, "button");
            builder.AddAttribute(7, "type", "button");
            builder.AddAttribute(8, "class", "btn btn-danger");
            // The print button calls Print through an EventCallback bound to this component, so
            // the component re-renders after the click.
            builder.AddAttribute(9, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, Print));
            builder.AddMarkupContent(10, "<i class=\"fa fa-print\"></i> پرینت فاکتور");
            builder.CloseElement();
            builder.AddMarkupContent(11, "\tشماره فاکتور : ");
            builder.AddContent(12, invoice.Id);
            builder.CloseElement();
            builder.CloseElement();

            builder.AddMarkupContent(13, "<div class=\"col-4 text-center\"><h5 class=\" text-center\">رویداد نمونه</h5><h6 class=\" text-center\">پیش فاکتور فروش</h6></div>");

            builder.OpenElement(14, "div");
            builder.AddAttribute(15, "class", "col-4 text-left");
            builder.OpenElement(16, "h6");
            builder.AddMarkupContent(17, "تاریخ : ");
            // CreateDate is passed through the date helper before display; the conversion itself
            // is done outside this class.
            builder.AddContent(18, DateTimeHelper.ConvertToShamsiDate(invoice.CreateDate));
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();

            builder.AddMarkupContent(19, "<br>");
            builder.OpenElement(20, "div");
            builder.AddAttribute(21, "class", "table-responsive");
            builder.OpenElement(22, "table");
            builder.AddAttribute(23, "class", "table table-bordered");
            builder.AddAttribute(24, "cellspacing", "0");
            builder.AddAttribute(25, "dir", "RTL");
            builder.OpenElement(26, "tbody");
            // The constant header rows go in as a single markup frame. They are followed by
            // dynamic rows built frame by frame.
            builder.AddMarkupContent(27, StaticRows);

            // The invoice is always shown as one line item with quantity "1". Unit price and line
            // total both show TotalPriceNoDiscount.
            builder.OpenElement(28, "tr");
            AddCell(builder, 29, 1, PlainCellStyle, "1");
            AddCell(builder, 30, 4, BorderedWrapCellStyle, invoice.Title);
            AddCell(builder, 31, 1, PlainCellStyle, "1");
            AddCell(builder, 32, 1, PlainCellStyle, FormatAmount(invoice.TotalPriceNoDiscount));
            AddCell(builder, 33, 2, BorderedCellStyle, FormatAmount(invoice.TotalPriceNoDiscount));
            AddCell(builder, 34, 1, PlainCellStyle, FormatAmount(invoice.TotalDiscount));
            AddCell(builder, 35, 1, PlainCellStyle, FormatAmount(invoice.TotalPriceAfterDiscount));
            AddCell(builder, 36, 2, BorderedCellStyle, FormatAmount(invoice.TotalTax));
            AddCell(builder, 37, 3, BorderedCellStyle, FormatAmount(invoice.TotalPriceAfterDiscountAndTax));
            builder.CloseElement();

            // The totals label spans 7 columns, matching the first four item cells (1+4+1+1 = 7).
            // The remaining amounts therefore line up under the same columns as the item row.
            builder.OpenElement(38, "tr");
            builder.AddMarkupContent(39, MarkupCell("7", " windowtext windowtext currentcolor; height:45.75pt; text-align:right; vertical-align:middle; white-space:nowrap", "جمع کل :&nbsp;"));
            AddCell(builder, 40, 2, BorderedCellStyle, FormatAmount(invoice.TotalPriceNoDiscount));
            AddCell(builder, 41, 1, PlainCellStyle, FormatAmount(invoice.TotalDiscount));
            AddCell(builder, 42, 1, PlainCellStyle, FormatAmount(invoice.TotalPriceAfterDiscount));
            AddCell(builder, 43, 2, BorderedCellStyle, FormatAmount(invoice.TotalTax));
            AddCell(builder, 44, 3, BorderedCellStyle, FormatAmount(invoice.TotalPriceAfterDiscountAndTax));
            builder.CloseElement();

            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.AddMarkupContent(45, "<br><br>");

            // A set PaidDate suppresses the discount and payment controls entirely. The card
            // itself carries an inline display:none, and PrintStyle hides #payment again when
            // printing.
            if (!invoice.PaidDate.HasValue)
            {
                builder.OpenElement(46, "div");
                builder.AddAttribute(47, "id", "payment");
                builder.AddAttribute(48, "class", "card");
                builder.AddAttribute(49, "style", "display: none;");
                // For any language value other than "fa", the hidden card is still emitted but
                // without the form inside it.
                if (lan == "fa")
                {
                    builder.OpenRegion(50);
                    BuildPaymentForm(builder);
                    builder.CloseRegion();
                }
                builder.AddMarkupContent(51, "<br><br>");
                builder.CloseElement();
            }
        }

        /// <summary>
        /// Places the discount EditForm and the pay button in their own region. The pay button sits
        /// outside the form, so clicking it calls RedirectToBank through onclick and does not
        /// submit the discount code.
        /// </summary>
        private void BuildPaymentForm(RenderTreeBuilder builder)
        {
            builder.AddMarkupContent(0, "<br>");
            builder.OpenElement(1, "div");
            builder.AddAttribute(2, "class", "text-center");
            builder.OpenElement(3, "div");
            builder.AddAttribute(4, "style", "display:inline-block; width:200px");
            // Only one of these alerts can show, because DiscountCodeStatus holds a single value.
            if (DiscountCodeStatus == 1)
            {
                builder.AddMarkupContent(5, "<div class=\"alert alert-success\">کد تخفیف اعمال شد</div>");
            }
            if (DiscountCodeStatus == 2)
            {
                builder.AddMarkupContent(6, "<div class=\"alert alert-danger\">کد تخفیف اشتباه است</div>");
            }
            builder.OpenComponent<EditForm>(7);
            builder.AddAttribute(8, "Model", (object)setDiscountCodeRequest);
            builder.AddAttribute(9, "OnValidSubmit", EventCallback.Factory.Create<EditContext>(this, SetDiscountCode));
            // The context parameter is ignored. The method group converts to a RenderFragment, so
            // the same input markup is produced for any edit context.
            builder.AddAttribute(10, "ChildContent", (RenderFragment<EditContext>)(context => BuildDiscountInput));
            builder.CloseComponent();
            builder.CloseElement();
            builder.CloseElement();

            builder.AddMarkupContent(11, "<br>");
            builder.OpenElement(12, "div");
            builder.AddAttribute(13, "class", "form-group text-center");
            builder.OpenElement(14, "button");
            // While requesting is false, the class string ends with a trailing space and no pulse
            // class.
            builder.AddAttribute(15, "class", "btn btn-hero-success " + (requesting ? "btn-pulse" : null));
            builder.AddAttribute(16, "type", "submit");
            builder.AddAttribute(17, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, RedirectToBank));
            builder.AddContent(18, "پرداخت از طریق درگاه بانکی");
            builder.CloseElement();
            builder.CloseElement();
        }

        /// <summary>
        /// Builds the bound text box and its apply button. The button has no type, so it defaults
        /// to submit inside the EditForm and triggers SetDiscountCode once validation passes.
        /// </summary>
        private void BuildDiscountInput(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "input-group");
            builder.OpenComponent<InputText>(2);
            builder.AddAttribute(3, "class", "form-control");
            builder.AddAttribute(4, "placeholder", "کد تخفیف");
            builder.AddAttribute(5, "type", "text");
            builder.AddAttribute(6, "Value", (object)setDiscountCodeRequest.OffCode);
            builder.AddAttribute(7, "ValueChanged", EventCallback.Factory.Create<string>(this, value => setDiscountCodeRequest.OffCode = value));
            // InputText requires ValueExpression to find the field in the edit context. Without it
            // the component throws when it is initialized.
            builder.AddAttribute(8, "ValueExpression", (Expression<Func<string>>)(() => setDiscountCodeRequest.OffCode));
            builder.CloseComponent();
            builder.AddMarkupContent(9, "<span class=\"input-group-append\"><button class=\"btn btn-primary input-group-text\"> اعمال </button></span>");
            builder.CloseElement();
        }

        /// <summary>
        /// The region lets callers give each alert one sequence number while the inner frames
        /// restart at 0. Message goes through AddContent, so it is encoded as text.
        /// </summary>
        private static void AddAlert(RenderTreeBuilder builder, int sequence, string cssClass, string message)
        {
            builder.OpenRegion(sequence);
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", cssClass);
            builder.AddContent(2, message);
            builder.CloseElement();
            builder.AddMarkupContent(3, "<br><br>");
            builder.CloseRegion();
        }

        /// <summary>
        /// The dynamic counterpart of MarkupCell, producing the same nested span/strong/span
        /// structure. The text is encoded rather than parsed as HTML.
        /// </summary>
        private static void AddCell(RenderTreeBuilder builder, int sequence, int colspan, string style, string text)
        {
            builder.OpenRegion(sequence);
            builder.OpenElement(0, "td");
            // A colspan of 1 or less writes no attribute, which a browser treats the same as 1.
            if (colspan > 1)
            {
                builder.AddAttribute(1, "colspan", colspan.ToString());
            }
            builder.AddAttribute(2, "dir", "LTR");
            builder.AddAttribute(3, "style", style);
            builder.OpenElement(4, "span");
            // A value-less AddAttribute adds a bare style attribute, mirroring the "<span style>"
            // written by MarkupCell.
            builder.AddAttribute(5, "style");
            builder.OpenElement(6, "strong");
            builder.OpenElement(7, "span");
            builder.AddAttribute(8, "style");
            builder.OpenElement(9, "span");
            builder.AddAttribute(10, "style", "color:black");
            builder.AddContent(11, text);
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseRegion();
        }

        /// <summary>
        /// Returns a cell as a raw HTML string, so it can be used both in the static StaticRows
        /// field and in AddMarkupContent. Text is inserted unencoded, and a null colspan omits the
        /// attribute; for example, MarkupCell("7", s, t) yields &lt;td colspan="7" dir="RTL"
        /// style="s"&gt;… with t inside.
        /// </summary>
        private static string MarkupCell(string colspan, string style, string text)
        {
            var colspanAttribute = colspan == null ? string.Empty : $" colspan=\"{colspan}\"";
            return $"<td{colspanAttribute} dir=\"RTL\" style=\"{style}\"><span style><strong><span style><span style=\"color:black\">{text}</span></span></strong></span></td>";
        }

        /// <summary>
        /// N0 uses the current culture's group separator and no decimal places. For example,
        /// 1250000 becomes "1,250,000" under an invariant culture, and a null amount formats as an
        /// empty string.
        /// </summary>
        private static string FormatAmount(object amount)
        {
            return string.Format("{0:N0}", amount);
        }
    }
}

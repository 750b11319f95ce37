/*
 * Renders a hidden multiple-select and a hidden text input, then hands control of the select to
 * browser script through JS interop. After each render it starts the script widget with the Id and
 * Max. It then reads back the picked items and joins them with '-' into Value. It raises
 * ValueChanged when that list differs from the last one read. On the first render, a non-null
 * Value is split on '-' and sent to the script before that read. Rendering is switched off while
 * this interop and the callback run, so renders asked for in that time are skipped.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Presentation.Client.Infrastructure.Authentication;
using Microsoft.JSInterop;
using Presentation.Client.Infrastructure.Managers.BootcampRegistration;
using Presentation.Client.Infrastructure.Managers.Payment;
using Presentation.Client.Infrastructure.Managers.Booth;
using System.Net.Http;
using Blazored.LocalStorage;
using Presentation.Client.Infrastructure.Managers.Preferences;
using Presentation.Client.Infrastructure.Managers.Form;
using Presentation.Client.Infrastructure.Managers.Identity.Roles;
using Presentation.Client.Infrastructure.Managers.Identity.Users;
using Presentation.Client.Infrastructure.Managers.Interceptors;
using Presentation.Client.Infrastructure.Managers.Identity.Account;
using Presentation.Client.Infrastructure.Managers.Identity.Authentication;
using Shared.Resources;
using Shared.Resources.Exhibition;
using Microsoft.Extensions.Localization;

namespace Presentation.Client.Components.FormInputs
{
    [Authorize]
    public class MultiSelectString : ComponentBase
    {
        private bool shouldRender = true;
        /// <summary>
        /// Starts true, so the first pass after rendering always reports a value to the parent,
        /// even when the script returns nothing.
        /// </summary>
        private bool valueChanged = true;

        [Parameter]
        public string Value { get; set; }

        /// <summary>
        /// Last list read from the script and the baseline for change detection; null means nothing
        /// has been read yet, or the last read returned null.
        /// </summary>
        public List<String> selectedValues { get; set; }

        /// <summary>
        /// Filled from the hidden "changed-" + Id input through the binder set up in
        /// BuildRenderTree.
        /// </summary>
        public string selectChanged { get; set; }

        [Parameter]
        public EventCallback<string> ValueChanged { get; set; }

        [Parameter]
        public RenderFragment Options { get; set; }

        [Parameter]
        public string PlaceHolder { get; set; }

        /// <summary>
        /// Sent to the script's start call as the limit; it defaults to 3 and may be null.
        /// </summary>
        [Parameter]
        public int? Max { get; set; } = 3;

        [Parameter]
        public string Id { get; set; }

        [Inject]
        private IJSRuntime JSRuntime { get; set; }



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
        [Inject] private NavigationManager _navigationManager { get; set; }
        [Inject] private IAccountManager _accountManager { get; set; }
        [Inject] private IAuthenticationManager _authenticationManager { get; set; }
        [Inject] private IStringLocalizer<MenuResource> MenuLoc { get; set; }
        [Inject] private IStringLocalizer<ErrorMessageResource> ErrorLoc { get; set; }
        [Inject] private IStringLocalizer<BoothResource> BoothLoc { get; set; }
        [Inject] private IStringLocalizer<DisplayNameResource> NameLoc { get; set; }
        [Inject] private IStringLocalizer<CMSResource> CMSLoc { get; set; }

        [Inject]
        private IJSRuntime JS { get; set; }

        protected override void BuildRenderTree(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder)
        {
            __builder.OpenElement(0, "select");
            __builder.AddAttribute(1, "id", Id);
            __builder.AddAttribute(2, "style", "display:none;");
            __builder.AddAttribute(3, "class", "multipleSelect");
            __builder.AddAttribute(4, "multiple");
            __builder.AddAttribute(5, "placeholder", PlaceHolder);
            // The change handler is a script string with the Id inside single quotes, so an Id
            // containing a single quote would break that call.
            __builder.AddAttribute(6, "onchange", "onChangeMultiSelect(\'" + Id + "\')");
            __builder.AddContent(7, this.Options);
            __builder.CloseElement();
            __builder.AddMarkupContent(8, "\r\n\r\n");
            __builder.OpenElement(9, "input");
            __builder.AddAttribute(10, "type", "text");
            __builder.AddAttribute(11, "style", "display:none;");
            __builder.AddAttribute(12, "id", "changed-" + Id);
            // The value is formatted for the DOM, and the binder below writes edits back to
            // selectChanged; SetUpdatesAttributeName marks "value" as the attribute the event
            // updates.
            __builder.AddAttribute(13, "value", Microsoft.AspNetCore.Components.BindConverter.FormatValue(this.selectChanged));
            __builder.AddAttribute(14, "onchange", Microsoft.AspNetCore.Components.EventCallback.Factory.CreateBinder<string>(this, __value => this.selectChanged = __value, this.selectChanged));
            __builder.SetUpdatesAttributeName("value");
            __builder.CloseElement();
        }

        protected override bool ShouldRender()
        {
            return shouldRender;
        }

        protected override async Task OnAfterRenderAsync(bool firstRender)
        {
            if (firstRender)
            {
                // An incoming Value is sent to the script only on the first render, split on '-',
                // so "4-9" becomes ["4","9"]; later Value changes from the parent are not sent.
                if (Value != null)
                {
                    await JS.InvokeVoidAsync("SetValueMultiSelectWithId", this.Id, Value.Split('-').ToList());
                }
            }

            // Blocks re-renders during the awaits below, since invoking ValueChanged can make the
            // parent render this component again.
            shouldRender = false;


            if (!shouldRender)
            {
                await JS.InvokeVoidAsync("MultiSelectStartWithId", this.Id, Max);

                var result = await JS.InvokeAsync<List<string>>("GetValueMultiSelectWithId", this.Id);

                if (result != null)
                {
                    // Builds a new list from the script result so that selectedValues never shares
                    // the result object.
                    List<String> list = new();
                    foreach (var item in result)
                    {

                        list.Add(item);
                    }

                        // Only the first read or a change in the picked items counts as
                        // a change here.
                        if (selectedValues == null || !list.SequenceEqual(selectedValues))
                        {
                            valueChanged = true;
                            selectedValues = list;
                            // Joins the items with '-' and no trailing separator: ["a","b","c"]
                            // gives "a-b-c", ["a"] gives "a", and an empty list gives "".
                            var value = "";
                            int i = 0;

                            foreach (var Id in selectedValues)
                            {
                                i++;
                                value += Id;
                                if (selectedValues.Count() != i)
                                {
                                    value += '-';
                                }
                            }

                            Value = value;
                        }
                   
                }
                else
                {
                    // A null result clears the selection, but it counts as a change only if a list
                    // had been read before.
                    if (selectedValues != null)
                    {
                        valueChanged = true;
                        selectedValues = null;
                        Value = null;
                    }
                }

                if (valueChanged)
                {
                    // Cleared before the callback, so the next pass reports again only after it
                    // finds a new difference.
                    valueChanged = false;
                    await ValueChanged.InvokeAsync(Value);
                }
            }

            // Turns rendering back on once the interop and callback have finished.
            shouldRender = true;


            await base.OnAfterRenderAsync(firstRender);
        }
    }
}

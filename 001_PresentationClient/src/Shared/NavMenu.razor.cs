/*
 * Renders the side navigation panel by writing its render tree by hand. The panel has a top bar
 * with a title and a toggle button. Once the signed-in user is known, it adds a list of links
 * chosen by permission claims, role names and exact user names. OnInitializedAsync loads the user
 * and caches its permission list. BuildRenderTree then tests each section with HasPermission and
 * passes the markup to RenderNavItem for single links or RenderDropdown for collapsible groups.
 * Open or closed state lives in collapseNavMenu and showSubNavMenu, which the click handlers flip
 * so the next render switches CSS classes.
 */
using Blazored.LocalStorage;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Routing;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.Extensions.Localization;
using Microsoft.JSInterop;
using Presentation.Client.Extensions;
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
using Shared.Resources;
using Shared.Resources.Exhibition;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Security.Claims;
using System.Threading.Tasks;

namespace Presentation.Client.Shared
{
    [Authorize]
    public class NavMenu : ComponentBase
    {
        [Inject]
        private AuthenticationStateProvider AuthenticationStateProvider { get; set; }

        [Inject]
        private IBootcampRegistrationManager _bootcampRegistrationManager { get; set; }

        [Inject]
        private IPaymentManager _paymentManager { get; set; }

        [Inject]
        private IBoothManager _boothManager { get; set; }

        [Inject]
        private IFormManager _formManager { get; set; }

        [Inject]
        private IUserManager _userManager { get; set; }

        [Inject]
        private IRoleManager _roleManager { get; set; }

        [Inject]
        private PreferenceManager _preferenceManager { get; set; }

        [Inject]
        private IHttpInterceptorManager _interceptor { get; set; }

        [Inject]
        private HttpClient _httpClient { get; set; }

        [Inject]
        private IAuthorizationService _authorizationService { get; set; }

        /// <summary>
        /// Supplies the ClaimsPrincipal that OnInitializedAsync reads into User.
        /// </summary>
        [Inject]
        private BlazorHeroStateProvider _stateProvider { get; set; }

        [Inject]
        private ILocalStorageService _localStorage { get; set; }

        [Inject]
        private NavigationManager _navigationManager { get; set; }

        [Inject]
        private IAccountManager _accountManager { get; set; }

        [Inject]
        private IAuthenticationManager _authenticationManager { get; set; }

        /// <summary>
        /// Supplies most menu labels; CMSLoc supplies the panel title and the language flag tested
        /// near the end of the Basic-role block.
        /// </summary>
        [Inject]
        private IStringLocalizer<MenuResource> MenuLoc { get; set; }

        [Inject]
        private IStringLocalizer<ErrorMessageResource> ErrorLoc { get; set; }

        [Inject]
        private IStringLocalizer<BoothResource> BoothLoc { get; set; }

        [Inject]
        private IStringLocalizer<DisplayNameResource> NameLoc { get; set; }

        [Inject]
        private IStringLocalizer<CMSResource> CMSLoc { get; set; }

        [Inject]
        private IJSRuntime JS { get; set; }

        /// <summary>
        /// Starts true, so the list div carries the "collapse" class until something calls
        /// ToggleNavMenu.
        /// </summary>
        private bool collapseNavMenu = true;

        /// <summary>
        /// Holds one open flag per dropdown slot, 45 in all, so every index passed to
        /// RenderDropdown must be 0 to 44 or the List indexer throws ArgumentOutOfRangeException.
        /// Slots are picked by the number written at each call site, not by render order, so calls
        /// that pass the same index open and close together.
        /// </summary>
        private List<bool> showSubNavMenu = new List<bool>
            { false,false,false,false,false,false,false,false,false,false
            ,false,false,false,false,false,false,false,false,false,false
            ,false,false,false,false,false,false,false,false,false,false
            ,false,false,false,false,false,false,false,false,false,false
            ,false,false,false,false,false };

        /// <summary>
        /// Set in OnInitializedAsync right after User. HasPermission is only reached when User is
        /// non-null, so it always sees this array assigned.
        /// </summary>
        private string[] permissions;

        /// <summary>
        /// Returning null instead of an empty string makes Blazor leave the class attribute off
        /// entirely while the menu is expanded.
        /// </summary>
        private string NavMenuCssClass => collapseNavMenu ? "collapse" : null;

        /// <summary>
        /// Bound to the toggler button and to every link, so clicking any link flips the panel
        /// state as well as navigating. Because each callback is created with this as receiver, the
        /// component re-renders after the flip.
        /// </summary>
        private void ToggleNavMenu()
        {
            collapseNavMenu = !collapseNavMenu;
        }

        /// <summary>
        /// Flips one slot; on the next render RenderDropdown reads the slot to add the "show" class
        /// and the max-height style.
        /// </summary>
        private void ShowSubNavMenu(int index)
        {
            showSubNavMenu[index] = !showSubNavMenu[index];
        }

        /// <summary>
        /// Stays null until OnInitializedAsync finishes, and BuildRenderTree checks for that.
        /// </summary>
        private ClaimsPrincipal User { get; set; }

        /// <summary>
        /// ComponentBase renders once while this method awaits. That first render sees a null User
        /// and outputs only the top bar and an empty container; the full menu appears in the render
        /// after the await completes.
        /// </summary>
        protected override async Task OnInitializedAsync()
        {
            User = await _stateProvider.GetAuthenticationStateProviderUserAsync();
            // Permissions are read only here, so the HasPermission checks during later renders all
            // use this one snapshot.
            permissions = User.GetPermissions();
        }

        /// <summary>
        /// Each sequence number is a fixed literal tied to its source position, and Blazor's diff
        /// uses it to match frames across renders. Every conditional section has its own outer
        /// number, so showing or hiding one leaves the others matched to the same frames.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "top-row pl-4 navbar navbar-light");
            builder.OpenElement(2, "a");
            builder.AddAttribute(3, "class", "navbar-brand");
            builder.AddAttribute(4, "href");
            builder.AddContent(5, CMSLoc["WebsitePanelTitle"].Value);
            builder.CloseElement();
            builder.OpenElement(6, "button");
            builder.AddAttribute(7, "class", "navbar-toggler");
            builder.AddAttribute(8, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, ToggleNavMenu));
            builder.AddMarkupContent(9, "<span class=\"navbar-toggler-icon\"></span>");
            builder.CloseElement();
            builder.CloseElement();

            builder.OpenElement(10, "div");
            // With collapseNavMenu false this attribute is null and is omitted, which removes the
            // collapse styling.
            builder.AddAttribute(11, "class", NavMenuCssClass);
            // Covers both the first render, when User is still null, and a principal whose
            // identity is not authenticated; in either case the div is closed empty below.
            if (User != null && User.Identity.IsAuthenticated)
            {
                // Resolved once per render and reused as the child labels of every dropdown below.
                var newRecord = MenuLoc["NewRecord"].Value;
                var recordsList = MenuLoc["RecordsList"].Value;

                builder.OpenElement(12, "ul");
                builder.AddAttribute(13, "class", "nav flex-column p-0");

                // Uses an empty href with NavLinkMatch.All, so Home is highlighted only on the
                // exact base address. The other links use the default Prefix match, where "/users"
                // also stays active on "/users/5".
                RenderNavItem(builder, 14, "", "oi-home", MenuLoc["Home"], NavLinkMatch.All);

                // Each block follows one pattern: a permission claim gates a dropdown. The second
                // argument is the outer sequence number and the third picks the showSubNavMenu
                // slot.
                if (HasPermission("UserManagement"))
                {
                    RenderDropdown(builder, 15, 1, "oi-audio-spectrum", MenuLoc["Users"], 90,
                        ("/user/create", newRecord), ("/users", recordsList));
                }
                if (HasPermission("BoothManagement"))
                {
                    // Call sites pass 45 for groups with one link and 90 for most groups with two
                    // links.
                    RenderDropdown(builder, 16, 7, "oi-layers", MenuLoc["Booths"], 45,
                        ("/booths", recordsList));
                }
                if (HasPermission("DalsatecHistoryManagement"))
                {
                    RenderDropdown(builder, 17, 21, "oi-people", MenuLoc["DalsatecHistory"], 90,
                        ("/dalsatec/create", newRecord), ("/inotexs", recordsList));
                }
                if (HasPermission("NewsManagement"))
                {
                    RenderDropdown(builder, 18, 22, "oi-layers", MenuLoc["News"], 90,
                        ("/news/create", newRecord), ("/newses", recordsList));
                }
                if (HasPermission("EventManagement"))
                {
                    RenderDropdown(builder, 19, 27, "oi-layers", MenuLoc["Events"], 90,
                        ("/event/create", newRecord), ("/events", recordsList));
                }
                if (HasPermission("PageManagement"))
                {
                    RenderDropdown(builder, 20, 23, "oi-layers", MenuLoc["Pages"], 90,
                        ("/page/create", newRecord), ("/pages", recordsList));
                }
                if (HasPermission("InterviewTimesManagement"))
                {
                    RenderDropdown(builder, 21, 28, "oi-layers", MenuLoc["Times"], 90,
                        ("/time/create", newRecord), ("/times", recordsList));
                }
                if (HasPermission("InvoiceManagement"))
                {
                    RenderDropdown(builder, 22, 29, "oi-layers", MenuLoc["Invoices"], 45,
                        ("/admin/payments", recordsList));
                }
                if (HasPermission("TicketManagement"))
                {
                    RenderDropdown(builder, 23, 30, "oi-layers", MenuLoc["Tickets"], 90,
                        ("/ticket/create", newRecord), ("/tickets", recordsList));
                }
                // This reuses the permission of the block above but uses its own sequence number
                // and slot 31, so the two groups open independently.
                if (HasPermission("TicketManagement"))
                {
                    RenderDropdown(builder, 24, 31, "oi-layers", MenuLoc["TicketGroups"], 90,
                        ("/ticketGroup/create", newRecord), ("/ticketGroups", recordsList));
                }
                if (HasPermission("NewsManagement"))
                {
                    RenderDropdown(builder, 25, 32, "oi-layers", MenuLoc["Blogs"], 90,
                        ("/blog/create", newRecord), ("/blogs", recordsList));
                }
                if (HasPermission("UgcManagement"))
                {
                    RenderDropdown(builder, 26, 33, "oi-layers", MenuLoc["Ugcs"], 90,
                        ("/ugc/create", newRecord), ("/ugcs", recordsList));
                }
                if (HasPermission("PushNotificationManagement"))
                {
                    RenderDropdown(builder, 27, 34, "oi-layers", MenuLoc["PushNotifications"], 90,
                        ("/pushNotification/create", newRecord), ("/pushNotifications", recordsList));
                }
                if (HasPermission("FaqManagement"))
                {
                    RenderDropdown(builder, 28, 24, "oi-layers", MenuLoc["Faqs"], 90,
                        ("/faq/create", newRecord), ("/faqs", recordsList));
                }
                if (HasPermission("RoleManagement"))
                {
                    RenderDropdown(builder, 29, 2, "oi-people", MenuLoc["UserRoles"], 90,
                        ("/role/create", newRecord), ("/roles", recordsList));
                }

                // These links depend on an exact user-name string rather than a permission. Each
                // test compares against a different literal, so at most one of these blocks
                // renders for a given user. Their labels are hard-coded rather than localized.
                if (User.GetUserName() == "989000000001")
                {
                    RenderNavItem(builder, 30, "/submitforms/12", "oi-layers", "مدیریت فرم هوش مصنوعی");
                    RenderNavItem(builder, 31, "/submitforms/13", "oi-layers", "مدیریت فرم برنامه نویسی");
                }
                if (User.GetUserName() == "989000000002")
                {
                    RenderNavItem(builder, 32, "/submitforms/4", "oi-layers", "فرم امنیت سایبری");
                    RenderNavItem(builder, 33, "/submitforms/5", "oi-layers", "اعضای تیم امنیت سایبری");
                    RenderNavItem(builder, 34, "/submitforms/19", "oi-layers", "بوتکمپ امنیت سایبری");
                }
                if (User.GetUserName() == "989000000003")
                {
                    RenderNavItem(builder, 35, "/submitforms/6", "oi-layers", "مدیریت فرم رباتیک");
                    RenderNavItem(builder, 36, "/submitforms/8", "oi-layers", " مدیریت فرم پهباد");
                }
                if (User.GetUserName() == "989000000004")
                {
                    RenderNavItem(builder, 37, "/submitforms/1", "oi-layers", "مدیریت فرم جنگجو");
                }
                if (User.GetUserName() == "989000000005")
                {
                    RenderNavItem(builder, 38, "/submitforms/128", "oi-layers", "مدیریت فرم کارجو");
                    RenderNavItem(builder, 39, "/submitforms/129", "oi-layers", "مدیریت فرم کارفرما");
                    RenderNavItem(builder, 40, "/submitforms/130", "oi-layers", "مدیریت فرم تور\u200Cاشتغال");
                }

                if (HasPermission("MentorManagement"))
                {
                    RenderDropdown(builder, 41, 10, "oi-audio-spectrum", MenuLoc["MentorFields"], 90,
                        ("/mentorfield/create", newRecord), ("/mentorfields", recordsList));
                    RenderDropdown(builder, 42, 11, "oi-person", MenuLoc["Mentors"], 90,
                        ("/mentor/create", newRecord), ("/mentors", recordsList));
                    RenderDropdown(builder, 43, 14, "oi-person", "ثبت نامی های منتورشیپ", 45,
                        ("/mentor/registers", recordsList));
                }
                if (HasPermission("SpeakerManagement"))
                {
                    RenderDropdown(builder, 44, 5, "oi-person", MenuLoc["Speakers"], 90,
                        ("/speaker/create", newRecord), ("/speakers", recordsList));
                }
                if (HasPermission("SnackManagement"))
                {
                    RenderDropdown(builder, 45, 15, "oi-fire", MenuLoc["Snacks"], 830,
                        ("/snack/create", newRecord), ("/snacks", recordsList));
                }
                if (HasPermission("ExecutiveManagement"))
                {
                    RenderDropdown(builder, 46, 6, "oi-person", MenuLoc["Executives"], 90,
                        ("/executive/create", newRecord), ("/executives", recordsList));
                }
                if (HasPermission("ProgramManagement"))
                {
                    RenderDropdown(builder, 47, 17, "oi-map-marker", MenuLoc["Locations"], 92,
                        ("/location/create", newRecord), ("/locations", recordsList));
                }
                if (HasPermission("BootcampManagement"))
                {
                    RenderDropdown(builder, 48, 35, "oi-map-marker", MenuLoc["BootcampRegistrations"], 92,
                        ("/bootcampRegistration/create", newRecord), ("/bootcampRegistrations", recordsList));
                }
                if (HasPermission("MeetingTimesManagement"))
                {
                    RenderDropdown(builder, 49, 18, "oi-calendar", MenuLoc["MeetingTimes"], 92,
                        ("/meetingtime/create", newRecord), ("/meetingtimes", recordsList));
                }
                if (HasPermission("MeetingHallsManagement"))
                {
                    RenderDropdown(builder, 50, 19, "oi-calendar", MenuLoc["MeetingHalls"], 92,
                        ("/meetinghall/create", newRecord), ("/meetinghalls", recordsList));
                }
                if (HasPermission("MeetingHallsManagement"))
                {
                    // Passes only the create link, so the expanded list holds a single entry.
                    RenderDropdown(builder, 51, 20, "oi-calendar", MenuLoc["MeetingHallRooms"], 92,
                        ("/meetinghallroom/create", newRecord));
                }
                // Passing two names means either claim is enough. For example, permissions
                // {"MyProgramManagement"} makes this true.
                if (HasPermission("ProgramManagement", "MyProgramManagement"))
                {
                    RenderDropdown(builder, 52, 9, "oi-calendar", MenuLoc["Programs"], 90,
                        ("/program/create", newRecord), ("/programs", recordsList));
                }
                if (HasPermission("OnlineMeetingManagement", "MyOnlineMeetingManagement"))
                {
                    RenderDropdown(builder, 53, 16, "oi-calendar", MenuLoc["Meetings"], 90,
                        ("/meeting/create", newRecord), ("/meetings", recordsList));
                }

                // Compares role names by exact, case-sensitive string equality against whatever
                // GetRoles returns.
                if (User.GetRoles().Any(r => r == "Admin"))
                {
                    RenderDropdown(builder, 54, 25, "oi-layers", MenuLoc["Fields"], 90,
                        ("/field/create", newRecord), ("/fields", recordsList));
                    RenderDropdown(builder, 55, 26, "oi-layers", MenuLoc["BoothTypes"], 90,
                        ("/boothType/create", newRecord), ("/boothTypes", recordsList));
                    // These are plain links drawn by RenderNavItem, so they use no showSubNavMenu
                    // slot.
                    RenderNavItem(builder, 56, "/submitforms/13", "oi-person", MenuLoc["CafeSarmayeh"]);
                    RenderNavItem(builder, 57, "/submitforms/18", "oi-dollar", "مدیریت تامین مالی جمعی");
                    RenderNavItem(builder, 58, "/submitforms/19", "oi-person", "مدیریت اینویار ها");
                    RenderNavItem(builder, 59, "/submitforms/20", "oi-person", "مدیریت استارکاپ");
                    RenderNavItem(builder, 60, "/submitforms/22", "oi-person", "مدیریت ریورس پیچ");
                    RenderNavItem(builder, 61, "/submitforms/14", "oi-person", "مدیریت ایران هلثیکاپ");
                    RenderNavItem(builder, 62, "/submitforms/21", "oi-person", "مدیریت تور بازدید");
                    RenderDropdown(builder, 63, 8, "oi-dollar", MenuLoc["DiscountCodes"], 90,
                        ("/discountCode/create", newRecord), ("/discountCodes", recordsList));
                    RenderDropdown(builder, 64, 3, "oi-layers", MenuLoc["Forms"], 90,
                        ("/form/create", newRecord), ("/forms", recordsList));
                    RenderDropdown(builder, 65, 4, "oi-layers", MenuLoc["FormInputs"], 90,
                        ("/forminput/create", newRecord), ("/forminputs", recordsList));
                    RenderDropdown(builder, 66, 12, "oi-people", MenuLoc["Sponsors"], 90,
                        ("/sponsor/create", newRecord), ("/sponsors", recordsList));
                    RenderDropdown(builder, 67, 13, "oi-image", MenuLoc["Banners"], 90,
                        ("/banner/create", newRecord), ("/banners", recordsList));
                }

                // Checked separately from the Admin block, so a user holding both roles sees both
                // sets of entries.
                if (User.GetRoles().Any(r => r == "Basic"))
                {
                    RenderDropdown(builder, 68, 26, "oi-fire", MenuLoc["JobPositions"], 90,
                        ("/jobposition/create", newRecord), ("/jobpositions", recordsList));
                    RenderNavItem(builder, 69, "/similarbooths", "oi-people", NameLoc["SimilarBooths"]);
                    RenderNavItem(builder, 70, "/visitor/panel", "oi-people", MenuLoc["Enter to Visitor Dashboard"]);
                    // The Payments link appears only when the localized "Lan" resource resolves to
                    // "fa", so its visibility follows the current UI culture.
                    if (CMSLoc["Lan"].Value == "fa")
                    {
                        // Has no leading slash, so NavLink resolves it against the app's base URI.
                        RenderNavItem(builder, 71, "user/payments", "oi-dollar", MenuLoc["Payments"]);
                    }
                }

                // Shown for every authenticated user, always as the last list item.
                RenderNavItem(builder, 72, "logout", "oi-account-logout", MenuLoc["LogOut"]);

                // Closes the ul. The div opened for the list is closed below in both branches, so
                // the tree stays balanced when the user is not authenticated.
                builder.CloseElement();
            }
            builder.CloseElement();
        }

        /// <summary>
        /// Works as an OR: the result is true if any cached permission equals any passed name. An
        /// empty permissions array or an empty names list gives false.
        /// </summary>
        private bool HasPermission(params string[] names)
        {
            return permissions.Any(p => names.Contains(p));
        }

        /// <summary>
        /// Wraps the item in its own region so its inner sequence numbers restart at 0. They then
        /// cannot collide with the caller's numbers or with other items.
        /// </summary>
        private void RenderNavItem(RenderTreeBuilder builder, int sequence, string href, string icon, string text, NavLinkMatch match = NavLinkMatch.Prefix)
        {
            builder.OpenRegion(sequence);
            builder.OpenElement(0, "li");
            builder.AddAttribute(1, "class", "nav-item ");
            builder.OpenComponent<NavLink>(2);
            // A click on the link also flips collapseNavMenu through ToggleNavMenu.
            builder.AddAttribute(3, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, ToggleNavMenu));
            builder.AddAttribute(4, "class", "nav-link");
            builder.AddAttribute(5, "href", href);
            builder.AddAttribute(6, "Match", match);
            // Passes the link body as the NavLink's ChildContent fragment. The icon is spliced
            // into raw markup, so it must be a CSS class name. The text goes through AddContent,
            // so Blazor renders it as encoded text.
            builder.AddAttribute(7, "ChildContent", (RenderFragment)(childBuilder =>
            {
                childBuilder.AddMarkupContent(8, $"<span class=\"oi {icon}\" aria-hidden=\"true\"></span> ");
                childBuilder.AddContent(9, text);
            }));
            builder.CloseComponent();
            builder.CloseElement();
            builder.CloseRegion();
        }

        /// <summary>
        /// Renders a toggle anchor followed by a nested ul of NavLinks. The index selects the
        /// showSubNavMenu slot that both the classes and the click handler use, and maxHeight
        /// applies only while the slot is open.
        /// </summary>
        private void RenderDropdown(RenderTreeBuilder builder, int sequence, int index, string icon, string title, int maxHeight, params (string Href, string Label)[] items)
        {
            // Concatenating null adds nothing. A closed group gets class "nav-link dropdown-toggle
            // " and an open one gets "nav-link dropdown-toggle show".
            var show = showSubNavMenu[index] ? "show" : null;

            builder.OpenRegion(sequence);
            builder.OpenElement(0, "li");
            builder.AddAttribute(1, "class", "nav-item dropdown");
            builder.OpenElement(2, "a");
            builder.AddAttribute(3, "class", "nav-link dropdown-toggle " + show);
            // The lambda captures this call's index parameter, so each dropdown flips only its own
            // slot.
            builder.AddAttribute(4, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => ShowSubNavMenu(index)));
            builder.AddMarkupContent(5, $"<span class=\"oi {icon}\"></span> ");
            builder.AddContent(6, title);
            builder.CloseElement();
            builder.OpenElement(7, "ul");
            builder.AddAttribute(8, "class", "dropdown-menu " + show);
            // When the group is closed, the null value leaves the style attribute off. When it is
            // open with maxHeight 90, the style becomes "max-height:90px;".
            builder.AddAttribute(9, "style", showSubNavMenu[index] ? "max-height:" + maxHeight + "px;" : null);
            // Every iteration reuses sequence numbers 10 to 17. Blazor accepts repeated numbers
            // inside a loop and, with no @key, matches items by position. An empty items list
            // yields an empty ul.
            foreach (var item in items)
            {
                builder.OpenElement(10, "li");
                builder.OpenComponent<NavLink>(11);
                builder.AddAttribute(12, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, ToggleNavMenu));
                builder.AddAttribute(13, "class", "dropdown-item");
                builder.AddAttribute(14, "href", item.Href);
                builder.AddAttribute(15, "ChildContent", (RenderFragment)(childBuilder =>
                {
                    childBuilder.AddMarkupContent(16, "<span class=\"menu-bullet\"></span> ");
                    childBuilder.AddContent(17, item.Label);
                }));
                builder.CloseComponent();
                builder.CloseElement();
            }
            // Closes the ul and then the li, before the region that isolates this group's numbers.
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseRegion();
        }
    }
}

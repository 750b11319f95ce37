/*
 * Walks the client pages through whole user tasks with bUnit against the backend that
 * AppTestContext hosts in process, then checks the outcome both in the rendered markup and through
 * the client managers. Each test makes its own users through SignUpAsync with random mobiles and
 * unique names. Admin setup runs in a separate signed-in context that is disposed right after.
 * Pages are driven through Do, wrapped by Set, Click and Submit, which waits for an element and
 * then fires the event on the renderer's dispatcher. One-time codes come from what the backend
 * writes to the console while CodeOf is running.
 */
extern alias server;
using System.Globalization;
using System.Reflection;
using System.Text.RegularExpressions;
using AngleSharp.Dom;
using Bunit;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.Extensions.DependencyInjection;
using Presentation.Client.Components.FormInputs;
using Presentation.Client.Infrastructure.Managers.BootcampRegistration;
using Presentation.Client.Infrastructure.Managers.Booth;
using Presentation.Client.Infrastructure.Managers.Form;
using Presentation.Client.Infrastructure.Managers.Identity.Authentication;
using Presentation.Client.Infrastructure.Managers.Identity.Users;
using Presentation.Client.Infrastructure.Managers.Meeting;
using Presentation.Client.Infrastructure.Managers.Mentor;
using Presentation.Client.Infrastructure.Managers.Payment;
using Presentation.Client.Infrastructure.Managers.Preferences;
using Presentation.Client.Infrastructure.Managers.Time;
using Presentation.Client.Infrastructure.Managers.UserBoothFavorite;
using Presentation.Client.Infrastructure.Settings;
using Presentation.Client.Pages.App;
using Presentation.Client.Pages.Authentication;
using Presentation.Client.Pages.Booth;
using Presentation.Client.Pages.Identity;
using Presentation.Client.Pages.Meeting;
using Presentation.Client.Pages.User;
using Presentation.Client.Pages.Visitor;
using Presentation.Client.Shared;
using Shared.Requests.Exhibition.Booth;
using Shared.Requests.Exhibition.DiscountCode;
using Shared.Requests.Exhibition.Meeting;
using Shared.Requests.Exhibition.Mentor;
using Shared.Requests.Exhibition.Ticket;
using Shared.Requests.Exhibition.Time;
using Shared.Requests.Identity;
using Shared.Requests.Identity.Register;
using Shared.Responses.Exhibition.Booth;
using Shared.Responses.Exhibition.BootcampRegistration;
using Toolbelt.Blazor;
using BoothRegister = Presentation.Client.Presentation_Client.Pages.Booth.Register;
using Dashboard = Presentation.Client.Pages.Index;
using InoyarRegister = Presentation.Client.Pages.Inoyar.Register;
using InvoicePage = Presentation.Client.Pages.Invoice.Invoice;
using MentorshipRegister = Presentation.Client.Pages.Mentorship.Register;
using Scheduler = Presentation.Client.Pages.Test;
using SignUp = Presentation.Client.Pages.Identity.Register;

namespace Presentation.Client.Tests.Jobs;

public class UserJobsTests
{
    /// <summary>
    /// Password given to every user that SignUpAsync creates; tests that change it later check
    /// sign-in against it or against the new one.
    /// </summary>
    private const string Password = "Secret@123";
    /// <summary>
    /// Matches single-choice selects only, so index arguments given to Set skip multi-selects such
    /// as the interests picker.
    /// </summary>
    private const string Selects = "select:not([multiple])";
    /// <summary>
    /// Upper bound for every WaitForAssertion here; the assertion is retried on each render until
    /// it passes or this much time has gone by.
    /// </summary>
    private static readonly TimeSpan Wait = TimeSpan.FromSeconds(10);

    [Fact]
    public async Task Booth_owner_fills_the_booth_form_and_books_an_interview_on_the_dashboard()
    {
        using var ctx = new AppTestContext();
        await SignUpAsync(ctx);
        await RegisterBoothAsync(ctx);
        // Tomorrow at 06:13, so that the slot can be picked by its 06:13 label further down.
        var start = DateTime.Today.AddDays(1).AddHours(6).AddMinutes(13);
        // An admin first adds a 30-minute interview time from that start, which is the slot the
        // calendar below is expected to offer.
        await AsAdminAsync(admin => admin.Get<ITimeManager>().AddAsync(new TimeRequest { Start = start, End = start.AddMinutes(30) }));
        var page = ctx.Render<Dashboard>();

        // Fills the first input of the dashboard form with 25 and sends it, after which the
        // interview calendar is expected to appear.
        await Set(page, "form input", "25");
        await Submit(page);
        page.WaitForAssertion(() => page.Find(".dnt-calendar"), Wait);
        var calendar = new PersianCalendar();
        // The day is looked up by its Persian day number. When tomorrow falls in the next Persian
        // month, as it does on a month's last day, the calendar is first moved one month on;
        // otherwise day 1 of the current month would be clicked.
        if (calendar.GetMonth(start) != calendar.GetMonth(DateTime.Today))
        {
            await Click(page, "button[title='ماه بعد']");
        }
        // Day buttons are told apart only by their text, the Persian day of month of start, e.g.
        // 15 for the fifteenth.
        await Click(page, "button.dnt-day", b => b.TextContent == calendar.GetDayOfMonth(start).ToString());
        // Picks the slot in the opened modal whose label starts with the time added above.
        await Click(page, ".modal button", b => b.TextContent.StartsWith("06:13"));

        page.WaitForAssertion(() => Assert.Contains("زمان جلسه با موفقیت انتخاب گردید", page.Markup), Wait);
        // Read back through the owner's own context, so the check sees the backend state rather
        // than the page.
        Assert.Equal(102, (int)(await ctx.Get<IBoothManager>().GetBoothAsync()).Data.State);
    }

    [Fact]
    public async Task Dashboard_asks_for_full_payment_or_prepayment_by_the_booth_payment_policy()
    {
        using var admin = await AdminAsync();
        // Each case is a rent option and variant, the total the dashboard must show, and whether
        // the checked phrase must appear; the same admin context serves both cases.
        foreach (var (option, variant, amount, prepayment) in new[] { (1, 1, "261,600,000", false), (4, 6, "211,896,000", true) })
        {
            using var ctx = new AppTestContext();
            await SignUpAsync(ctx);
            var booth = await RegisterBoothAsync(ctx, option, variant);
            // The admin sets the booth's State to 1, keeping its rent option, before the dashboard
            // is rendered.
            await admin.Get<IBoothManager>().EditBoothAsync(new EditBoothRequest { Id = booth.Id.Value, TypeId = 1, BoothFieldId = 1, RentOptionId = option, State = 1 });

            var page = ctx.Render<Dashboard>();

            // The amount is read from the first strong.text-danger and compared as formatted text,
            // thousands separators included.
            page.WaitForAssertion(() => Assert.Equal(amount, page.Find("strong.text-danger").TextContent), Wait);
            Assert.Equal(prepayment, page.Markup.Contains("بابت پیش پرداخت"));
        }
    }

    [Fact]
    public async Task Exhibitor_registers_a_booth_and_goes_to_the_dashboard()
    {
        using var ctx = new AppTestContext();
        await SignUpAsync(ctx);
        var name = AppTestContext.Unique("Booth");
        ctx.Get<NavigationManager>().NavigateTo("/booth/register");
        var page = ctx.Render<BoothRegister>();
        page.WaitForAssertion(() => page.Find("#interests"), Wait);

        AppTestContext.Upload(page);
        // Several fields share name=username, so they are told apart by index; index 0 gets the
        // unique name checked at the end.
        await Set(page, "input[name=username]", name);
        await Set(page, "input[name=username]", "Booth", 1);
        await Set(page, "input[name=username]", "021", 4);
        await Set(page, "input[name=username]", "www.example.com", 6);
        await Set(page, "input[name=username]", "booth@example.com", 7);
        await Set(page, "textarea", "Tehran", 1);
        // Index counts only single-choice selects in document order, so 1, 3 and 2 address three
        // different selects.
        await Set(page, Selects, "1", 1);
        await Set(page, "#option1", "1");
        await Set(page, Selects, "2", 3);
        await Set(page, Selects, "1", 2);
        // A checkbox gets a bool as its change value, not a string.
        await Set(page, "#ckb1", true);
        await Submit(page);

        // Success is seen as navigation to the site root, then confirmed by reading the booth's
        // Persian name back from the backend.
        Assert.Equal("http://localhost/", Uri(ctx));
        Assert.Equal(name, (await ctx.Get<IBoothManager>().GetBoothAsync()).Data.Name_Fa);
    }

    [Fact]
    public void Booth_prices_page_links_to_booth_registration_and_the_rules()
    {
        using var ctx = new AppTestContext();

        // Collects the href of every anchor in the first render, without waiting for anything to
        // load.
        var links = ctx.Render<Prices>().FindAll("a").Select(a => a.GetAttribute("href")).ToList();

        Assert.Contains("/booth/register", links);
        Assert.Contains(links, l => l.EndsWith("Rules & Guidelines.pdf"));
    }

    [Fact]
    public async Task Visitor_signs_up_with_a_mobile_code_and_basic_info_then_chooses_a_competition()
    {
        using var ctx = new AppTestContext();
        var signUp = ctx.Render<SignUp>();
        await Set(signUp, "#mobile", LocalMobile());
        // The code is taken from the backend's console output while the mobile form is sent, and
        // the page must then have moved on to the confirmation route.
        var code = await CodeOf(() => Submit(signUp));
        Assert.EndsWith("/confirm-phonenumber/", Uri(ctx));

        var confirm = ctx.Render<ConfirmPhoneNumber>();
        await Set(confirm, "#confirmCode", code);
        await Submit(confirm);
        Assert.EndsWith("/register/basicinfo", Uri(ctx));

        var info = ctx.Render<RegisterBasicInfo>();
        await Submit(info);
        // Values go into the form's inputs in document order, index 0 to 8, ending with the
        // password and its confirmation.
        var values = new[] { "Sara", "Ahmadi", "0012345678", "2000-01-01", "BSc", "IT", "s@example.com", Password, Password };
        for (var i = 0; i < values.Length; i++)
        {
            await Set(info, "form input", values[i], i);
        }
        await Submit(info);

        Assert.EndsWith("/register/selecttype", Uri(ctx));
        // A non-empty authToken in local storage shows that the sign-up ended signed in.
        Assert.False(string.IsNullOrEmpty(await ctx.LocalStorage.GetItemAsync<string>("authToken")));
    }

    [Fact]
    public async Task Sign_in_turns_a_local_or_Persian_digit_mobile_into_the_international_form()
    {
        using var ctx = new AppTestContext();
        // A local number, the same number in Persian digits, and a +98 prefix followed by the
        // leading 0 must all end as +98 and ten digits: 09121234567 becomes +989121234567.
        foreach (var typed in new[] { "09121234567", "۰۹۱۲۱۲۳۴۵۶۷", "+98 09121234567" })
        {
            var login = ctx.Render<OTPLogin>();
            await Set(login, "#mobile", typed);
            await Submit(login);
            // The normalized number is read back from the input's value attribute after
            // submitting.
            Assert.Equal("+989121234567", login.Find("#mobile").GetAttribute("value"));
        }
    }

    [Fact]
    public async Task User_signs_in_with_a_one_time_code()
    {
        string mobile;
        // The user is created in a first context that is then disposed, so the second context
        // starts signed out with only the mobile known.
        using (var first = new AppTestContext())
        {
            mobile = await SignUpAsync(first);
        }
        using var ctx = new AppTestContext();
        var login = ctx.Render<OTPLogin>();
        await Set(login, "#mobile", mobile);
        var code = await CodeOf(() => Submit(login));
        Assert.EndsWith("/otp/confirm-phonenumber/", Uri(ctx));

        var confirm = ctx.Render<OTPConfirmPhoneNumber>();
        await Set(confirm, "#confirmCode", code);
        await Submit(confirm);

        Assert.Equal("http://localhost/", Uri(ctx));
        // The user name is the international number without the plus: 09121234567 becomes 98 plus
        // 9121234567, that is 989121234567.
        Assert.Equal("98" + mobile[1..], (await ctx.Get<IAuthenticationManager>().CurrentUser()).Identity.Name);
    }

    [Fact]
    public async Task User_resets_a_forgotten_password_with_a_resent_sms_code()
    {
        using var ctx = new AppTestContext();
        var mobile = await SignUpAsync(ctx);
        // Logging out makes the forgot-password flow start from a signed-out state.
        await ctx.Get<IAuthenticationManager>().Logout();

        var forgot = ctx.Render<ForgotPassword>();
        await Set(forgot, "#mobile", mobile);
        await Submit(forgot);
        var confirm = ctx.Render<ConfirmForResetPassword>();
        // Skips the page's 30-second wait before resending.
        typeof(ConfirmForResetPassword).GetField("Secound", BindingFlags.NonPublic | BindingFlags.Instance)!.SetValue(confirm.Instance, 0);
        // Only the resend button, neither disabled nor the submit button, is clicked. The code it
        // makes the backend print is the one used; the code from the earlier submit is not
        // captured.
        var code = await CodeOf(() => Click(confirm, "button:not(.disabled):not([type=submit])"));
        await Set(confirm, "#confirmCode", code);
        await Submit(confirm);
        var reset = ctx.Render<ResetPassword>();
        await Set(reset, "#password", "NewSecret@1");
        await Set(reset, "#confirmPassword", "NewSecret@1");
        await Submit(reset);

        // The flow ends on the login page, and the new password is then proven by a real sign-in.
        Assert.EndsWith("/login", Uri(ctx));
        Assert.True(await CanSignInAsync(ctx, mobile, "NewSecret@1"));
    }

    [Fact]
    public async Task Signed_in_user_changes_password()
    {
        using var ctx = new AppTestContext();
        var mobile = await SignUpAsync(ctx);
        var page = ctx.Render<ChangePassword>();

        // The three password inputs are the current password, the new one and its confirmation, at
        // index 0, 1 and 2.
        await Set(page, "input[type=password]", Password);
        await Set(page, "input[type=password]", "Changed@123", 1);
        await Set(page, "input[type=password]", "Changed@123", 2);
        await Submit(page);

        Assert.NotEmpty(page.FindAll(".alert-success"));
        Assert.True(await CanSignInAsync(ctx, mobile, "Changed@123"));
    }

    [Fact]
    public async Task Forms_with_an_empty_required_field_are_not_sent()
    {
        using var ctx = new AppTestContext();
        var mobile = await SignUpAsync(ctx);
        // Leaves the confirmation input at index 2 empty, so the change form must stop on
        // validation.
        var change = ctx.Render<ChangePassword>();
        await Set(change, "input[type=password]", Password);
        await Set(change, "input[type=password]", "Changed@123", 1);
        await Submit(change);
        // The basic info form is sent once empty and once with only the first input filled, and
        // both times it must stay on validation.
        var info = ctx.Render<RegisterBasicInfo>();
        await Submit(info);
        await Set(info, "form input", "Sara");
        await Submit(info);

        // validation-message marks client-side validation, and the absence of any alert- class
        // shows that no result message was rendered.
        Assert.All(new[] { change.Markup, info.Markup }, markup => Assert.Contains("validation-message", markup));
        Assert.All(new[] { change.Markup, info.Markup }, markup => Assert.DoesNotContain("alert-", markup));
        // Signing in with the old password proves the change form sent nothing, and the URI is
        // still the root the context started on.
        Assert.True(await CanSignInAsync(ctx, mobile, Password));
        Assert.Equal("http://localhost/", Uri(ctx));
    }

    [Fact]
    public async Task User_edits_profile_and_interests()
    {
        using var ctx = new AppTestContext();
        await SignUpAsync(ctx);
        var name = AppTestContext.Unique("Name");
        var page = OpenProfile(ctx);
        // Index 1 among the username-named inputs is the field read back as FullName_En at the
        // end.
        await Set(page, "input[name=username]", name, 1);
        // The multi-select takes a string array as its change value.
        await Set(page, "#interests", new[] { "4", "5" });
        await Submit(page);

        Assert.NotEmpty(page.FindAll(".alert-success"));
        Assert.Equal(new[] { "4", "5" }, (await ctx.Get<IUserManager>().GetProfileAsync()).Data.Profile.Interests.Select(i => i.ToString()));
        var reopened = ctx.Render<Profile>();
        reopened.WaitForElement("#interests", Wait);
        // An empty dispatcher call lets pending render work on the reopened page finish before the
        // JS calls are inspected.
        await reopened.InvokeAsync(() => { });
        // The reopened page must push the saved interests into the multi-select through JS
        // interop, called with the id interests and exactly 4 and 5 in that order.
        Assert.Contains(ctx.JSInterop.Invocations["SetValueMultiSelectWithId"], i => (string)i.Arguments[0] == "interests" && ((IEnumerable<string>)i.Arguments[1]).SequenceEqual(new[] { "4", "5" }));
        using var admin = await AdminAsync();
        // The new name is checked through an admin, who can read any user by id.
        Assert.Equal(name, (await admin.Get<IUserManager>().GetUserByIdAsync(await UserIdAsync(ctx))).Data.FullName_En);
    }

    [Fact]
    public async Task Choosing_a_competition_shows_the_bootcamp_catalogue()
    {
        var title = AppTestContext.Unique("Bootcamp");
        await AsAdminAsync(admin => admin.Get<IBootcampRegistrationManager>().AddAsync(new BootcampRegistrationRequest { Title = title }));
        using var ctx = new AppTestContext();
        await SignUpAsync(ctx);

        var page = ctx.Render<SelectTypeRegister>();

        // The bootcamp just added must appear in exactly one link, whose href leads under the
        // select-type child route; Single fails if the title shows in no link or in two.
        page.WaitForAssertion(() => Assert.StartsWith("/register/selecttype/child/",
            page.FindAll("a").Single(a => a.TextContent.Contains(title)).GetAttribute("href")), Wait);
    }

    [Fact]
    public async Task Public_submits_the_inoyar_registration_form()
    {
        using var ctx = new AppTestContext();
        // This handler supplies the multi-select value the page reads through JS for input3,
        // starting with one picked item.
        var picked = ctx.JSInterop.Setup<List<string>>("GetValueMultiSelectWithId", "input3");
        picked.SetResult(new List<string> { "دارو" });
        var name = AppTestContext.Unique("Volunteer");
        var page = ctx.Render<InoyarRegister>();
        await Set(page, "input[maxlength='110']", name);
        await Set(page, "select", "تهران");
        // The visitor swaps the one picked field for another; the picker's script then marks the change.
        picked.SetResult(new List<string> { "سلامت دیجیتال" });
        await Set(page, "#changed-input3", "1");
        await Submit(page);

        ctx.JSInterop.VerifyInvoke("SwalSuccess");
        using var admin = await AdminAsync();
        var forms = admin.Get<IFormManager>();
        // Submissions are listed for form 19, page 1 with size 1000, and the largest Id is taken
        // as this test's submission.
        var last = (await forms.GetAllSubmitForms(19, 1, 1000)).Data.Items.Max(s => s.Id);
        var inputs = (await forms.GetSubmitForm(19, last)).Data.Inputs;
        Assert.Contains(inputs, i => i.Value == name);
        Assert.Contains(inputs, i => i.Value == "سلامت دیجیتال");
    }

    [Fact]
    public async Task User_signs_up_for_mentorship_with_a_mentor()
    {
        using var admin = await AdminAsync();
        var mentors = admin.Get<IMentorManager>();
        var mentorName = AppTestContext.Unique("Mentor");
        await mentors.AddAsync(new MentorRequest { FullName_Fa = mentorName, Mobile = LocalMobile() });
        var mentor = (await mentors.GetAllAsync(1, 1000)).Data.Items.Single(m => m.FullName_Fa == mentorName);
        using var ctx = new AppTestContext();
        await SignUpAsync(ctx);
        var address = AppTestContext.Unique("Street");

        var page = ctx.Render<MentorshipRegister>(p => p.Add(x => x.MentorId, mentor.Id));
        // Index 0 of the inputs gets the unique address checked at the end; inputs 1 to 3 get a
        // filler value so the form passes validation.
        await Set(page, "input", address);
        for (var i = 1; i < 4; i++)
        {
            await Set(page, "input", "x", i);
        }
        await Submit(page);

        Assert.Contains("با موفقیت انجام شده است", page.Markup);
        // The registration is read back by mentor and user id through the admin context's mentor
        // manager.
        Assert.Equal(address, (await mentors.GetMentorRegisterByIdAsync(mentorId: mentor.Id, userId: await UserIdAsync(ctx))).Data.WorkAddress_Fa);
    }

    [Fact]
    public async Task A_starred_field_left_empty_is_refused_before_anything_is_sent()
    {
        using var ctx = new AppTestContext();
        var sent = 0;
        // Counts every request the HTTP interceptor sees, so any call the form made would show up
        // in sent.
        ctx.Get<HttpClientInterceptor>().BeforeSendAsync += (_, _) =>
        {
            sent++;
            return Task.CompletedTask;
        };
        // Mentor 1 is used without checking that it exists, since the form is expected never to
        // reach the backend.
        var page = ctx.Render<MentorshipRegister>(p => p.Add(x => x.MentorId, 1));
        // Fills inputs 0 to 2 only and leaves index 3 empty, which must yield exactly one
        // validation message.
        for (var i = 0; i < 3; i++)
        {
            await Set(page, "input", "x", i);
        }

        await Submit(page);

        Assert.Single(page.FindAll("div.validation-message"));
        Assert.Equal(0, sent);
    }

    [Fact]
    public async Task User_applies_a_discount_code_to_an_invoice_and_the_bank_answers_unpaid()
    {
        using var ctx = new AppTestContext();
        var invoice = await ExtraExhibitorInvoiceAsync(ctx);
        // A 20 percent code with room for five uses, created through an admin by
        // DiscountCodeAsync.
        var code = await DiscountCodeAsync(capacity: 5);
        var page = ctx.Render<InvoicePage>(p => p.Add(x => x.InvoiceId, invoice));

        await Set(page, "input[placeholder='کد تخفیف']", code);
        await Submit(page);
        Assert.Contains("کد تخفیف اعمال شد", page.Markup);
        // 20 percent off the 5,450,000 extra-exhibitor invoice: 5,450,000 × 0.8 = 4,360,000.
        Assert.Contains("4,360,000", page.Markup);
        await Click(page, "button", b => b.TextContent.Contains("درگاه بانکی"));
        // After the gateway button, the current navigation address is requested from the backend
        // with redirects turned off, so the Location it answers with can be read.
        using var browser = AppTestContext.Backend.CreateClient(new() { AllowAutoRedirect = false });
        var back = (await browser.GetAsync(new Uri(Uri(ctx)).PathAndQuery)).Headers.Location;

        // The return address carries the invoice id and 0 in the payment segment, and the invoice
        // stays unpaid.
        Assert.StartsWith($"/invoice/{invoice}/payment/0/", back.AbsolutePath);
        Assert.Null((await ctx.Get<IPaymentManager>().GetInvoiceByIdAsync(invoice)).Data.PaidDate);
    }

    [Fact]
    public async Task Invoice_refuses_a_wrong_or_used_up_discount_code()
    {
        using var ctx = new AppTestContext();
        var invoice = await ExtraExhibitorInvoiceAsync(ctx);
        // A code that was never created and one whose capacity is 0 must be refused alike.
        foreach (var code in new[] { AppTestContext.Unique("WRONG"), await DiscountCodeAsync(capacity: 0) })
        {
            var page = ctx.Render<InvoicePage>(p => p.Add(x => x.InvoiceId, invoice));
            await Set(page, "input[placeholder='کد تخفیف']", code);
            await Submit(page);

            Assert.Contains("کد تخفیف اشتباه است", page.Markup);
            // The full 5,450,000 remains because no discount was applied.
            Assert.Contains("5,450,000", page.Markup);
        }
    }

    [Fact]
    public async Task Ticket_page_is_disabled_and_sends_the_visitor_to_the_panel()
    {
        using var ctx = new AppTestContext();
        await SignUpAsync(ctx);

        // Rendering alone must redirect; nothing is clicked.
        ctx.Render<Tickets>();

        Assert.EndsWith("/visitor/panel", Uri(ctx));
    }

    [Fact]
    public async Task Visitor_sees_own_tickets_and_invoices()
    {
        using var ctx = new AppTestContext();
        var invoice = await ExtraExhibitorInvoiceAsync(ctx);
        var ticket = AppTestContext.Unique("Ticket");
        using (var admin = await AdminAsync())
        {
            var tickets = admin.Get<ITicketManager>();
            await tickets.AddAsync(new TicketRequest { Name_Fa = ticket, Name_En = ticket });
            var id = (await tickets.GetAllAsync(1, 1000)).Data.Items.Single(t => t.Name_Fa == ticket).Id;
            // The admin assigns the new ticket to the test user, whose id comes from the sub
            // claim.
            await tickets.AssignTicketsToUserAsync(new AssignTicketsToUserRequest { UserId = await UserIdAsync(ctx), TicketIds = new() { id } });
        }

        var page = ctx.Render<MyTickets>();

        page.WaitForAssertion(() => Assert.Contains(ticket, page.Markup), Wait);
        // The invoice made earlier must be linked at its invoice route.
        page.WaitForAssertion(() => Assert.Contains(page.FindAll("a"), a => a.GetAttribute("href") == $"/invoice/{invoice}"), Wait);
    }

    [Fact]
    public async Task Visitor_adds_lists_and_removes_a_favourite_booth()
    {
        // The booth belongs to another user. The page gets its Id as a parameter, and the booth is
        // then expected in the visitor's favourites.
        var booth = await OthersBoothAsync();
        using var ctx = new AppTestContext();
        await SignUpAsync(ctx);

        var page = ctx.Render<MyFavoriteBooths>(p => p.Add(x => x.Id, booth.Id));
        page.WaitForAssertion(() => Assert.Contains(booth.Name_Fa, page.Markup), Wait);
        // The titled link opens a confirmation modal, and its danger button confirms the removal.
        await Click(page, "a[title]");
        await Click(page, ".modal button.btn-danger");

        page.WaitForAssertion(() => Assert.DoesNotContain(booth.Name_Fa, page.Markup), Wait);
        // The backend list of favourites for this user must be empty afterwards.
        Assert.Empty((await ctx.Get<IUserBoothFavoriteManager>().GetAllAsync(1, 10)).Data.Items);
    }

    [Fact]
    public async Task Visitor_sees_own_meetings()
    {
        using var ctx = new AppTestContext();
        var mobile = await SignUpAsync(ctx);
        var name = AppTestContext.Unique("Meeting");
        // The participant's phone is the test user's local mobile, which is what ties the meeting
        // to this user's list.
        await AsAdminAsync(admin => admin.Get<IMeetingManager>().AddEditAsync(new MeetingRequest
        {
            Name = name, Duration = "01:00:00", IsOnline = true, StartDate = new DateTime(2030, 5, 6, 10, 30, 0),
            Participants = new() { new ParticipantRequest { Name = "Sara", PhoneNumber = mobile } },
        }));

        var page = ctx.Render<MyMeetings>();

        page.WaitForAssertion(() => Assert.Contains(name, page.Markup), Wait);
        Assert.Contains("2030/5/6", page.Markup);
        // One hour from a 10:30 start renders as 10:30 - 11:30, with the page's two spaces after
        // the dash.
        Assert.Contains("10:30 -  11:30", page.Markup);
    }

    [Fact]
    public async Task Visitor_sees_booths_similar_to_own_interests()
    {
        // One booth shares interests 7, 8 and 9 with the visitor's choice below, while the other
        // has only 1, so only the first may be listed.
        var similar = await OthersBoothAsync(7, 8, 9);
        var other = await OthersBoothAsync(1);
        using var ctx = new AppTestContext();
        await SignUpAsync(ctx);
        var profile = OpenProfile(ctx);
        await Set(profile, "#interests", new[] { "7", "8", "9" });
        await Submit(profile);

        var page = ctx.Render<SimilarBooths>();

        page.WaitForAssertion(() => Assert.Contains(similar.Name_Fa, page.Markup), Wait);
        Assert.DoesNotContain(other.Name_Fa, page.Markup);
    }

    [Fact]
    public async Task Anyone_joins_a_meeting_by_code_after_giving_a_name()
    {
        var name = AppTestContext.Unique("Room");
        await AsAdminAsync(admin => admin.Get<IMeetingManager>().AddEditAsync(new MeetingRequest { Name = name, Duration = "00:30:00", StartDate = DateTime.Today }));
        var code = MeetingCode(name);
        using var ctx = new AppTestContext();

        var page = ctx.Render<Join>(p => p.Add(x => x.Code, code));
        // Only the visitor's name is entered; the code comes in as a component parameter.
        await Set(page, "input", "Sara Ahmadi");
        await Submit(page);

        // The join address carries the code in its path and the name escaped as a query value,
        // with the space becoming %20.
        Assert.Equal($"https://meet.expo-portal.example/mu/{code}?name=Sara%20Ahmadi", Uri(ctx));
    }

    [Fact]
    public void Joining_with_an_unknown_code_shows_that_the_room_was_not_found()
    {
        using var ctx = new AppTestContext();

        var page = ctx.Render<Join>(p => p.Add(x => x.Code, AppTestContext.Unique("nope")));

        page.WaitForAssertion(() => Assert.Equal("اتاق جلسه یافت نشد", page.Find(".alert-danger").TextContent), Wait);
    }

    [Fact]
    public async Task App_redirect_page_links_to_the_app_address_given_at_sign_up()
    {
        using var ctx = new AppTestContext();
        // Rendering the sign-up page at this address lets it read RedirectUrl from the query
        // before the redirect page is rendered in the same context.
        ctx.Get<NavigationManager>().NavigateTo("/register?RedirectUrl=expoapp://signed-up");
        ctx.Render<SignUp>();

        var page = ctx.Render<Redirect>();

        Assert.Equal("expoapp://signed-up", page.Find("a").GetAttribute("href"));
        // The stored redirectUri is the app redirect route, while the link itself carries the app
        // address given at sign-up.
        Assert.Equal("/app/redirect", await ctx.LocalStorage.GetItemAsync<string>("redirectUri"));
    }

    [Fact]
    public void Appointment_scheduler_demo_lists_its_slots_and_marks_a_reserved_one_taken()
    {
        using var ctx = new AppTestContext();
        var page = ctx.Render<Scheduler>();

        // Choosing the date lists its slots, three of them.
        page.Find("#datepicker").Change("2024-03-05");
        Assert.Equal(3, page.FindAll("li.list-group-item").Count);
        page.FindAll("li.list-group-item")[1].Click();
        // Choosing the same date again re-renders the list, now with the clicked second slot
        // reserved.
        page.Find("#datepicker").Change("2024-03-05");

        Assert.Equal(new[] { "Available", "Taken", "Available" }, page.FindAll("li span.badge").Select(b => b.TextContent));
    }

    [Fact]
    public void Language_switch_stores_the_language_and_culture_and_reloads_the_page()
    {
        using var ctx = new AppTestContext();

        // Lan is stored and turned into a culture, so en gives en-US. Link and Link2 form the path
        // that is reloaded, so user and profile give /user/profile.
        ctx.Render<ChangeLanguage>(p => p.Add(x => x.Lan, "en").Add(x => x.Link, "user").Add(x => x.Link2, "profile"));

        Assert.Equal(new object[] { "lan", "en" }, ctx.JSInterop.VerifyInvoke("localStorage.setItem").Arguments);
        Assert.Equal("en-US", ctx.JSInterop.VerifyInvoke("blazorCulture.set").Arguments.Single());
        Assert.Equal("http://localhost/user/profile", Uri(ctx));
    }

    [Fact]
    public async Task Login_page_stores_the_token_and_logout_removes_it()
    {
        using var ctx = new AppTestContext();
        ctx.Get<NavigationManager>().NavigateTo("/login");
        var login = ctx.Render<Login>();
        await Set(login, "#mobile", AppTestContext.AdminMobile);
        await Set(login, "#password", AppTestContext.AdminPassword);
        await Submit(login);
        Assert.Equal("http://localhost/", Uri(ctx));
        Assert.NotNull(await ctx.LocalStorage.GetItemAsync<string>("authToken"));

        ctx.Render<Logout>();

        Assert.EndsWith("/login", Uri(ctx));
        Assert.Null(await ctx.LocalStorage.GetItemAsync<string>("authToken"));
        Assert.False((await ctx.Get<IAuthenticationManager>().CurrentUser()).Identity.IsAuthenticated);
    }

    [Fact]
    public async Task The_layout_interceptor_attaches_the_stored_token_to_requests()
    {
        using var ctx = await AdminAsync();
        ctx.Render<MainLayoutWithOutMenu>(p => p.Add(x => x.Body, (RenderFragment)(_ => { })));
        // Clearing the default Authorization header means the profile call can only succeed
        // through the token that the rendered layout's interceptor adds from storage.
        ctx.Get<HttpClient>().DefaultRequestHeaders.Authorization = null;

        Assert.True((await ctx.Get<IUserManager>().GetProfileAsync()).Succeeded);
    }

    [Fact]
    public async Task Preferences_keep_dark_mode_and_language_in_local_storage()
    {
        using var ctx = new AppTestContext();
        var preferences = ctx.Get<PreferenceManager>();

        // A new context starts without dark mode, so the first toggle turns it on and returns
        // true.
        Assert.True(await preferences.ToggleDarkModeAsync());
        await preferences.ChangeLanguageAsync("en");

        // Both settings are stored together under preference and read back as one Preference.
        var stored = await ctx.LocalStorage.GetItemAsync<Preference>("preference");
        Assert.True(stored.IsDarkMode);
        Assert.Equal("en", stored.LanguageCode);
    }

    [Fact]
    public async Task File_input_uploads_a_file_and_gives_back_its_address()
    {
        using var ctx = new AppTestContext();
        string value = null;
        var input = ctx.Render<InputFileUpload>(p => p.Add(x => x.ID, "Logo").Add(x => x.PermittedExtensions, ".png,.jpg").Add(x => x.ValueChanged, v => value = v));

        // Uploads a small text file named as a PNG through the inner InputFile.
        input.FindComponent<InputFile>().UploadFiles(InputFileContent.CreateFromText("x", "a.png", contentType: "image/png"));

        input.WaitForAssertion(() => Assert.StartsWith("/uploads/", value), Wait);
        // The returned /uploads/ address is fetched from the backend to prove the stored content
        // is the uploaded x.
        Assert.Equal("x", await AppTestContext.Backend.CreateClient().GetStringAsync(value));
    }

    [Fact]
    public void File_input_leaves_its_spinner_when_the_upload_fails()
    {
        using var ctx = new AppTestContext();
        // UploadLink points at an address the backend does not serve, so the upload must fail.
        var input = ctx.Render<InputFileUpload>(p => p.Add(x => x.ID, "Logo").Add(x => x.UploadLink, "http://localhost/no-such-upload"));

        input.FindComponent<InputFile>().UploadFiles(InputFileContent.CreateFromText("x", "a.png", contentType: "image/png"));

        // After the failure the spinner is gone and the label for the Logo input is rendered
        // again.
        input.WaitForAssertion(() => Assert.DoesNotContain("fa-spinner", input.Markup), Wait);
        Assert.NotEmpty(input.FindAll("label[for=Logo]"));
    }

    [Fact]
    public void File_input_refuses_a_file_of_another_extension()
    {
        using var ctx = new AppTestContext();
        string value = null;
        var input = ctx.Render<InputFileUpload>(p => p.Add(x => x.ID, "Logo").Add(x => x.PermittedExtensions, ".png,.jpg").Add(x => x.ValueChanged, v => value = v));

        // .exe is outside the permitted .png and .jpg.
        input.FindComponent<InputFile>().UploadFiles(InputFileContent.CreateFromText("x", "a.exe", contentType: "application/octet-stream"));

        input.WaitForAssertion(() => Assert.NotEmpty(input.FindAll(".alert-danger")), Wait);
        // The refusal must come without ValueChanged being raised.
        Assert.Null(value);
    }

    /// <summary>Waits for the element, then acts on it on the renderer's thread, so that no render comes in between.</summary>
    private static async Task Do<T>(IRenderedComponent<T> page, string css, Func<IElement, Task> act, int index = 0, Func<IElement, bool> which = null)
        where T : IComponent
    {
        // Applies the optional filter first and then takes the index-th match, so index counts
        // only elements that pass which; ElementAt throws while too few exist.
        IElement Pick() => page.FindAll(css).Where(which ?? (_ => true)).ElementAt(index);
        // Retries the lookup on each render until it stops throwing, for at most Wait.
        page.WaitForAssertion(() => Pick(), Wait);
        // The element is looked up again inside the dispatcher call, since a render after the wait
        // could have replaced it.
        await page.InvokeAsync(() => act(Pick()));
    }

    /// <summary>The profile page, loaded.</summary>
    private static IRenderedComponent<Profile> OpenProfile(AppTestContext ctx)
    {
        var page = ctx.Render<Profile>();
        // The form counts as loaded once six username-named inputs exist.
        page.WaitForAssertion(() => Assert.Equal(6, page.FindAll("input[name=username]").Count), Wait);
        return page;
    }

    /// <summary>
    /// The value is passed as given, so a string, a bool for a checkbox or a string array for a
    /// multi-select each reach the handler unchanged.
    /// </summary>
    private static Task Set<T>(IRenderedComponent<T> page, string css, object value, int index = 0) where T : IComponent
        => Do(page, css, e => e.ChangeAsync(new ChangeEventArgs { Value = value }), index);

    /// <summary>
    /// Click takes the first element that passes which.
    /// </summary>
    private static Task Click<T>(IRenderedComponent<T> page, string css, Func<IElement, bool> which = null) where T : IComponent
        => Do(page, css, e => e.ClickAsync(new MouseEventArgs()), which: which);

    /// <summary>
    /// Sends the first form on the page.
    /// </summary>
    private static Task Submit<T>(IRenderedComponent<T> page) where T : IComponent => Do(page, "form", e => e.SubmitAsync());

    /// <summary>
    /// 0912 followed by seven random digits from 1000000 to 9999999, eleven digits in all, such as
    /// 09121234567.
    /// </summary>
    private static string LocalMobile() => "0912" + Random.Shared.Next(1000000, 10000000);

    private static string Uri(AppTestContext ctx) => ctx.Get<NavigationManager>().Uri;

    /// <summary>Runs the call and returns the one-time code the backend printed meanwhile.</summary>
    private static async Task<string> CodeOf(Func<Task> call)
    {
        // Console output is process-wide, so the original writer is kept and put back in finally
        // even when the call throws.
        var console = Console.Out;
        var output = new StringWriter();
        Console.SetOut(output);
        try
        {
            await call();
        }
        finally
        {
            Console.SetOut(console);
        }
        // Takes the digits after the first "code is" in the captured text, e.g. 4821 from "code is
        // 4821".
        return Regex.Match(output.ToString(), @"code is (\d+)").Groups[1].Value;
    }

    /// <summary>Signs a new user up through the user manager (request, code, basic info) and in; returns the local mobile.</summary>
    private static async Task<string> SignUpAsync(AppTestContext ctx)
    {
        var mobile = LocalMobile();
        var users = ctx.Get<IUserManager>();
        string session = null;
        // The session returned by the register call is captured inside the call that CodeOf
        // watches, because the code is printed during that same request.
        var code = await CodeOf(async () => session = (await users.RegisterUserAsync(new RegisterRequest { Mobile = mobile })).Data.Session);
        // Verify uses the session and code from that request, and only then is basic info sent
        // with the same session; its Data is the token used to sign in.
        await users.VerifyAsync(new VerifyRequest { Session = session, Code = code });
        var token = await users.RegisterBasicInfoAsync(new RegisterBasicInfoRequest
        {
            Session = session, Firstname = "Sara", Lastname = "Ahmadi", Password = Password, ConfirmPassword = Password,
        });
        // Signs the context in with the token, so later manager calls and pages in it act as this
        // user.
        await ctx.Get<IAuthenticationManager>().LoginByToken(token.Data);
        return mobile;
    }

    /// <summary>
    /// Tries a real password sign-in and reports only whether it succeeded.
    /// </summary>
    private static async Task<bool> CanSignInAsync(AppTestContext ctx, string mobile, string password)
        => (await ctx.Get<IAuthenticationManager>().Login(new TokenRequest { Mobile = mobile, Password = password })).Succeeded;

    private static async Task<AppTestContext> AdminAsync()
    {
        // The caller owns the returned context and must dispose it.
        var admin = new AppTestContext();
        await admin.SignInAsAdminAsync();
        return admin;
    }

    private static async Task AsAdminAsync(Func<AppTestContext, Task> act)
    {
        // The admin context lives only for the call to act.
        using var admin = await AdminAsync();
        await act(admin);
    }

    /// <summary>
    /// The user id is the sub claim of the current user, parsed as an int.
    /// </summary>
    private static async Task<int> UserIdAsync(AppTestContext ctx)
        => int.Parse((await ctx.Get<IAuthenticationManager>().CurrentUser()).FindFirst("sub").Value);

    /// <summary>Registers a physical booth for the signed-in user of the context.</summary>
    private static async Task<BoothResponse> RegisterBoothAsync(AppTestContext ctx, int option = 1, int variant = 1, params int[] interests)
    {
        var booths = ctx.Get<IBoothManager>();
        // Interests become an empty list when none are passed; Language fa and Law true are sent
        // with every booth.
        var result = await booths.RegisterBoothAsync(new RegisterBoothRequest
        {
            Language = "fa", Name_Fa = AppTestContext.Unique("Booth"), Name_En = "Booth", TypeId = 1, BoothFieldId = 1,
            RentOptionId = option, RentOptionVariant = variant, Interests = interests.ToList(), Law = true,
        });
        // Fails the test with the backend's title if registration is refused, before the booth is
        // read back.
        Assert.True(result.Succeeded, result.Title);
        // Returns the booth as GetBoothAsync reports it for the context's user, which is where
        // callers get Id and Name_Fa.
        return (await booths.GetBoothAsync()).Data;
    }

    private static async Task<BoothResponse> OthersBoothAsync(params int[] interests)
    {
        // A throwaway context owns the booth, so it belongs to a user other than the test's, and
        // the context is disposed once the booth exists.
        using var owner = new AppTestContext();
        await SignUpAsync(owner);
        return await RegisterBoothAsync(owner, interests: interests);
    }

    /// <summary>Signs a new booth owner up in the context and gives back the id of its invoice for one extra exhibitor (5,450,000 with tax).</summary>
    private static async Task<int> ExtraExhibitorInvoiceAsync(AppTestContext ctx)
    {
        await SignUpAsync(ctx);
        await RegisterBoothAsync(ctx);
        // Buys one extra exhibitor and returns the Id of the invoice the backend gives back.
        return (await ctx.Get<IBoothManager>().BuyExtraExhibitorAsync(new BuyExtraExhibitorRequest { ExtraCount = 1 })).Data.Id;
    }

    private static async Task<string> DiscountCodeAsync(int capacity)
    {
        var code = AppTestContext.Unique("OFF");
        // The code gets Percent 20 and TotalCapacity as given; capacity 0 makes a code with no
        // uses left.
        await AsAdminAsync(admin => admin.Get<IDiscountCodeManager>().AddAsync(new DiscountCodeRequest { Name_Fa = code, Code = code, Percent = 20, TotalCapacity = capacity }));
        return code;
    }

    /// <summary>The join code the backend gave the meeting; the client's meeting responses do not carry it.</summary>
    private static string MeetingCode(string name)
    {
        // The server alias reaches the backend's own Store service directly.
        var store = AppTestContext.Backend.Services.GetRequiredService<server::Server.Store>();
        // The store is read while holding a lock on the store object itself.
        lock (store)
        {
            // Single requires exactly one OnlineMeeting entry with the name; its code is then read
            // as text.
            return store["OnlineMeeting"].Single(m => (string)m["name"] == name)["code"].ToString();
        }
    }
}

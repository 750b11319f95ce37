/*
 * Drives the admin add, edit and list pages with bUnit against the in-process backend, each test
 * in a fresh context signed in as the admin. Since the backend keeps every record for the whole
 * run, each test marks its own records with a unique name, random price or random start time.
 * Records are made either by filling a form by its input names and submitting it, or directly
 * through a client manager. A save counts as done once the navigation URI ends with the list path.
 * The list is then searched with SeeInList or IdInList, and DeleteInList removes the row again.
 * Refusals are checked by validation messages, alert text or a recorded "SwalError" JS call,
 * together with a URI that did not move to the list.
 */
using System.Text.Json;
using Bunit;
using Microsoft.AspNetCore.Components;
using Presentation.Client.Infrastructure.Managers.Form;
using Presentation.Client.Infrastructure.Managers.MeetingTime;
using Presentation.Client.Infrastructure.Managers.Mentor;
using Presentation.Client.Infrastructure.Managers.News;
using Presentation.Client.Infrastructure.Managers.Snack;
using Presentation.Client.Infrastructure.Managers.Sponsor;
using Presentation.Client.Infrastructure.Managers.Time;
using Presentation.Client.Infrastructure.Managers.Ugc;
using Shared.Requests.Exhibition.Mentor;
using Shared.Requests.Exhibition.News;
using Shared.Requests.Exhibition.Snack;
using Shared.Requests.Exhibition.Sponsor;
using Shared.Requests.Exhibition.Ticket;
using Shared.Requests.Exhibition.TicketGroup;
using Shared.Requests.Exhibition.TicketPrice;
using Shared.Requests.Exhibition.Time;
using Shared.Requests.Exhibition.Ugc;
using Shared.Responses.Exhibition.MeetingTime;
using Toolbelt.Blazor;
using Admin = Presentation.Client.Pages.Admin;

namespace Presentation.Client.Tests.Jobs;

public class AdminJobsMoreTests
{
    /// <summary>
    /// Timeout for every WaitForAssertion here, since the backend answers asynchronously and the
    /// markup lags behind each action.
    /// </summary>
    private static readonly TimeSpan Wait = TimeSpan.FromSeconds(10);

    /// <summary>
    /// Each test disposes the returned context with using; SignInAsAdminAsync already fails the
    /// test if the login does not succeed.
    /// </summary>
    private static async Task<AppTestContext> AdminAsync()
    {
        var ctx = new AppTestContext();
        await ctx.SignInAsAdminAsync();
        return ctx;
    }

    /// <summary>New records come last, so the list is turned to its last page before looking.</summary>
    private static void SeeInList<T>(IRenderedComponent<T> cut, string text) where T : IComponent
    {
        // The rows load after the first render, so this waits for them first; without the wait the
        // pager links might not exist yet and the jump to the last page would be skipped. When
        // there are no page links, the page already shown is searched.
        cut.WaitForAssertion(() => Assert.NotEmpty(cut.FindAll("tbody tr")), Wait);
        var pages = cut.FindAll("a.page-link");
        if (pages.Count > 0)
        {
            pages[^1].Click();
        }
        cut.WaitForAssertion(() => Assert.Contains(text, cut.Find("tbody").TextContent), Wait);
    }

    /// <summary>
    /// Parses the first cell of the single row containing the text as the record's id. Single fails
    /// if the text is in no row or in two, which is why the tests use unique names. It goes through
    /// SeeInList first, so the row is on the page shown.
    /// </summary>
    private static int IdInList<T>(IRenderedComponent<T> cut, string text) where T : IComponent
    {
        SeeInList(cut, text);
        return int.Parse(cut.FindAll("tbody tr").Single(r => r.TextContent.Contains(text)).QuerySelector("td")!.TextContent);
    }

    /// <summary>
    /// Expects the row to be on the page currently shown, so it is called after SeeInList. It
    /// clicks the row's danger link, confirms with the danger button of the modal, and waits until
    /// the text leaves the table body.
    /// </summary>
    private static void DeleteInList<T>(IRenderedComponent<T> cut, string text) where T : IComponent
    {
        cut.FindAll("tbody tr").Single(r => r.TextContent.Contains(text)).QuerySelector("a.btn-danger")!.Click();
        cut.Find(".modal .btn-danger").Click();
        cut.WaitForAssertion(() => Assert.DoesNotContain(text, cut.Find("tbody").TextContent), Wait);
    }

    /// <summary>
    /// A successful save is recognised by the NavigationManager URI ending with the list path, for
    /// example "/meetingTimes/".
    /// </summary>
    private static void WaitForPage<T>(AppTestContext ctx, IRenderedComponent<T> cut, string path) where T : IComponent
        => cut.WaitForAssertion(() => Assert.EndsWith(path, ctx.Get<NavigationManager>().Uri), Wait);

    /// <summary>
    /// Asks for page 1 with a page size of 100000 so that all meeting times come back at once, then
    /// keeps those whose Price_Fa equals the price the test chose to pick out its own records.
    /// </summary>
    private static async Task<List<MeetingTimeResponse>> MeetingTimesPricedAsync(AppTestContext ctx, int price)
        => (await ctx.Get<IMeetingTimeManager>().GetAllAsync(1, 100000)).Data.Items.Where(t => t.Price_Fa == price).ToList();

    /// <summary>
    /// Fills the price of a fresh create form and the start and end text inputs, which are found by
    /// data-name, with ISO date-time text.
    /// </summary>
    private static IRenderedComponent<Admin.MeetingTime.AddEdit> FillMeetingTime(AppTestContext ctx, int price, string start, string end)
    {
        var cut = ctx.Render<Admin.MeetingTime.AddEdit>();
        cut.Find("input[name='request.Price_Fa']").Change(price.ToString());
        cut.Find("input[data-name='start-text']").Change(start);
        cut.Find("input[data-name='end-text']").Change(end);
        return cut;
    }

    [Fact]
    public async Task Admin_adds_a_meeting_time_by_hand()
    {
        using var ctx = await AdminAsync();
        // A random six-digit price identifies this test's record among all the others in the
        // shared backend; a collision would make Assert.Single below fail.
        var price = Random.Shared.Next(100000, 999999);

        var cut = FillMeetingTime(ctx, price, "2031-05-01T10:00:00", "2031-05-01T11:00:00");
        cut.Find("form").Submit();

        WaitForPage(ctx, cut, "/meetingTimes/");
        var time = Assert.Single(await MeetingTimesPricedAsync(ctx, price));
        Assert.Equal(new DateTime(2031, 5, 1, 10, 0, 0), time.Start);
        Assert.Equal(new DateTime(2031, 5, 1, 11, 0, 0), time.End);
    }

    [Fact]
    public async Task Automatic_meeting_times_fill_the_span_and_without_a_duration_one_time_is_added()
    {
        using var ctx = await AdminAsync();
        var auto = Random.Shared.Next(100000, 999999);
        var cut = FillMeetingTime(ctx, auto, "2031-06-01T10:00:00", "2031-06-01T11:30:00");
        // Chooses option "2", whose results below are a span cut into slots of DurationMinutes
        // separated by BreakMinutes.
        cut.Find("select").Change("2");
        cut.Find("input[name='request.DurationMinutes']").Change("30");
        cut.Find("input[name='request.BreakMinutes']").Change("10");
        cut.Find("form").Submit();
        WaitForPage(ctx, cut, "/meetingTimes/");

        // Same span with the price one higher and no duration. Navigating to the create path first
        // means the URI no longer ends with "/meetingTimes/", so the next WaitForPage cannot pass
        // on the earlier navigation.
        var single = auto + 1;
        ctx.Get<NavigationManager>().NavigateTo("/meetingTime/create");
        cut = FillMeetingTime(ctx, single, "2031-06-01T10:00:00", "2031-06-01T11:30:00");
        cut.Find("select").Change("2");
        cut.Find("form").Submit();
        WaitForPage(ctx, cut, "/meetingTimes/");

        // Worked span 10:00 to 11:30 with 30-minute slots and 10-minute breaks: 10:00 to 10:30,
        // then 10:40 to 11:10; a third would start at 11:20 and end at 11:50, past the span, so
        // the start hours are 10.0 and 10 + 40/60. The comparison depends on the order the server
        // returns.
        Assert.Equal(new[] { 10.0, 10 + 40 / 60.0 }, (await MeetingTimesPricedAsync(ctx, auto)).Select(t => t.Start.Value.TimeOfDay.TotalHours));
        var time = Assert.Single(await MeetingTimesPricedAsync(ctx, single));
        // Without a duration the single time must cover the whole span, ending at 11:30.
        Assert.Equal(new DateTime(2031, 6, 1, 11, 30, 0), time.End);
    }

    [Fact]
    public async Task Admin_sees_a_mentorship_registration_in_the_list()
    {
        using var ctx = await AdminAsync();
        var mentors = ctx.Get<IMentorManager>();
        var name = AppTestContext.Unique("mentor");
        // The manager returns the new id as text in Data. A visitor registration for that mentor
        // is then added, so the registration list has a row showing the mentor's name.
        var mentorId = int.Parse((await mentors.AddAsync(new MentorRequest { FullName_Fa = name, Mobile = "09120000001" })).Data);
        Assert.True((await mentors.RegisterAsync(new VisitorMentorShipRegisterRequest { MentorId = mentorId, Activity_Fa = "shop" })).Succeeded);

        var cut = ctx.Render<Admin.MenorRegister.Index>();

        SeeInList(cut, name);
    }

    [Fact]
    public async Task Admin_sees_news_in_the_list_and_deletes_it()
    {
        using var ctx = await AdminAsync();
        var title = AppTestContext.Unique("news");
        await ctx.Get<INewsManager>().AddAsync(new NewsRequest { Title_Fa = title, Title_En = title });

        var cut = ctx.Render<Admin.News.Index>();

        SeeInList(cut, title);
        DeleteInList(cut, title);
    }

    [Fact]
    public async Task Admin_adds_a_page_and_sees_it_in_the_list()
    {
        using var ctx = await AdminAsync();
        var title = AppTestContext.Unique("page");
        var cut = ctx.Render<Admin.Page.AddEdit>();
        cut.Find("input[name='request.Title_Fa']").Change(title);
        cut.Find("input[name='request.Description_Fa']").Change("about " + title);
        cut.Find("select[name='request.ForEn']").Change("1");
        cut.Find("form").Submit();
        WaitForPage(ctx, cut, "/pages/");

        // Reopening the edit form with the id from the list and waiting for the description checks
        // that the saved value comes back from the server.
        var id = IdInList(ctx.Render<Admin.Page.Index>(), title);
        var edit = ctx.Render<Admin.Page.AddEdit>(p => p.Add(x => x.Id, id));
        edit.WaitForAssertion(() => Assert.Equal("about " + title, edit.Find("input[name='request.Description_Fa']").GetAttribute("value")), Wait);
    }

    /// <summary>
    /// Waits for a second render so the form has finished its first load before any input changes.
    /// Each change runs through InvokeAsync so it happens on the renderer's dispatcher.
    /// </summary>
    private static async Task<IRenderedComponent<Admin.Program.AddEdit>> FillProgramAsync(AppTestContext ctx, string name)
    {
        var cut = ctx.Render<Admin.Program.AddEdit>();
        cut.WaitForState(() => cut.RenderCount > 1, Wait);
        await cut.InvokeAsync(() => cut.Find("input[name='request.FullName_Fa']").Change(name));
        await cut.InvokeAsync(() => cut.Find("input[name='request.FullName_En']").Change(name));
        await cut.InvokeAsync(() => cut.Find("input[data-name='startDate-text']").Change("2031-05-01T10:00:00"));
        return cut;
    }

    [Fact]
    public async Task Admin_adds_a_program_with_sub_programs_and_removes_the_first()
    {
        using var ctx = await AdminAsync();
        var name = AppTestContext.Unique("program");
        var cut = await FillProgramAsync(ctx, name);
        await cut.InvokeAsync(() => cut.Find("input[name='request.IframeLink']").Change("https://live.example/" + name));
        // The first type=button button and then the green one twice must give three sub-program
        // rows, as the wait below checks.
        await cut.InvokeAsync(() => cut.Find("button[type=button]").Click());
        await cut.InvokeAsync(() => cut.Find("button.btn-hero-success[type=button]").Click());
        await cut.InvokeAsync(() => cut.Find("button.btn-hero-success[type=button]").Click());
        cut.WaitForAssertion(() => Assert.Equal(3, cut.FindAll("input[name='subProgram.Name_Fa']").Count), Wait);
        for (var i = 0; i < 3; i++)
        {
            // The lambdas capture the loop variable i; each is awaited before i changes, so row i
            // gets its own name and speaker option i + 1 (rows 0, 1, 2 get speakers 1, 2, 3).
            await cut.InvokeAsync(() => cut.FindAll("input[name='subProgram.Name_Fa']")[i].Change(name + "-talk" + i));
            await cut.InvokeAsync(() => cut.FindAll("select[multiple]")[i].Change(new ChangeEventArgs { Value = new[] { (i + 1).ToString() } }));
        }
        // The like policy is set on the second row, which becomes the first row once the first row
        // is removed; it is checked again after reloading.
        await cut.InvokeAsync(() => cut.FindAll("select[name='subProgram.LikePolicy']")[1].Change("1"));
        // Only the JS calls made after this count are examined, that is, those caused by removing
        // the first row.
        var before = ctx.JSInterop.Invocations.Count;
        await cut.InvokeAsync(() => cut.FindAll("button.btn-danger")[0].Click());
        // The two that move up must have their own speakers marked in their boxes.
        var marked = ctx.JSInterop.Invocations.Skip(before).Where(i => i.Identifier == "SetValueMultiSelectWithId")
            .Select(i => i.Arguments[0] + "=" + string.Join(",", (List<string>)i.Arguments[1]!));
        Assert.Equal(new[] { "speakers1=2", "speakers2=3" }, marked);
        cut.Find("form").Submit();
        WaitForPage(ctx, cut, "/programs/");

        // The saved program must keep talk1 and talk2 in order with speakers 2 and 3, and
        // reopening it must show the iframe link and the like policy "1" on the row that is now
        // first.
        var id = IdInList(ctx.Render<Admin.Program.Index>(), name);
        var program = (await ctx.Get<IProgramManager>().GetByIdAsync(id)).Data;
        Assert.Equal(new[] { name + "-talk1", name + "-talk2" }, program.Programs.Select(p => p.Name_Fa));
        Assert.Equal(new[] { 2, 3 }, program.Programs.Select(p => Assert.Single(p.Speakers).Id));
        var edit = ctx.Render<Admin.Program.AddEdit>(p => p.Add(x => x.Id, id));
        edit.WaitForAssertion(() => Assert.Equal("https://live.example/" + name, edit.Find("input[name='request.IframeLink']").GetAttribute("value")), Wait);
        Assert.Equal("1", edit.Find("select[name='subProgram.LikePolicy']").GetAttribute("value"));
    }

    [Fact]
    public async Task A_program_without_sub_programs_is_refused()
    {
        using var ctx = await AdminAsync();
        var cut = await FillProgramAsync(ctx, AppTestContext.Unique("program"));

        // With no sub-programs the refusal shows up only as a recorded "SwalError" JS call
        // (JSInterop is in loose mode) and as no navigation to the programs list.
        await cut.InvokeAsync(() => cut.Find("form").Submit());

        cut.WaitForAssertion(() => Assert.Contains(ctx.JSInterop.Invocations, i => i.Identifier == "SwalError"), Wait);
        Assert.DoesNotContain("/programs", ctx.Get<NavigationManager>().Uri);
    }

    [Fact]
    public async Task Admin_sends_a_push_notification_and_sees_it_in_the_history()
    {
        using var ctx = await AdminAsync();
        var title = AppTestContext.Unique("push");
        var cut = ctx.Render<Admin.PushNotification.AddEdit>();
        cut.Find("input[name='request.Title_Fa']").Change(title);
        cut.Find("input[name='request.Body_Fa']").Change("body");
        cut.Find("form").Submit();
        WaitForPage(ctx, cut, "/pushNotifications/");

        SeeInList(ctx.Render<Admin.PushNotification.Index>(), title);
    }

    [Fact]
    public async Task A_push_notification_without_a_title_shows_the_servers_reason()
    {
        using var ctx = await AdminAsync();
        var cut = ctx.Render<Admin.PushNotification.AddEdit>();
        cut.Find("input[name='request.Body_Fa']").Change("body");

        cut.Find("form").Submit();

        // The alert must carry the server's message for the missing title, and the URI must not
        // have moved to the list.
        cut.WaitForAssertion(() => Assert.Contains("عنوان را وارد کنید", cut.Find(".alert-danger").TextContent), Wait);
        Assert.DoesNotContain("pushNotifications", ctx.Get<NavigationManager>().Uri);
    }

    [Fact]
    public async Task Admin_sees_a_snack_in_the_list_and_deletes_it()
    {
        using var ctx = await AdminAsync();
        var name = AppTestContext.Unique("snack");
        await ctx.Get<ISnackManager>().AddAsync(new SnackRequest { Name_Fa = name, Name_En = name, TotalCapacity = 5 });

        var cut = ctx.Render<Admin.Snack.Index>();

        SeeInList(cut, name);
        DeleteInList(cut, name);
    }

    private static IRenderedComponent<Admin.Speaker.AddEdit> FillSpeaker(AppTestContext ctx, string name, string mobile)
    {
        var cut = ctx.Render<Admin.Speaker.AddEdit>();
        // The photo upload waits for its preview before the text fields are filled; role option
        // "2" is chosen for every speaker here.
        AppTestContext.Upload(cut);
        cut.Find("input[name='request.FullName_Fa']").Change(name);
        cut.Find("input[name='request.FullName_En']").Change(name);
        cut.Find("input[name='request.Mobile']").Change(mobile);
        cut.Find("input[name='request.Email']").Change(name + "@example.com");
        cut.Find("select[name='request.Role']").Change("2");
        return cut;
    }

    [Fact]
    public async Task Admin_adds_a_speaker_and_sees_it_in_the_list()
    {
        using var ctx = await AdminAsync();
        var name = AppTestContext.Unique("speaker");
        var cut = FillSpeaker(ctx, name, "09121112233");
        cut.Find("form").Submit();
        WaitForPage(ctx, cut, "/speakers/");

        var id = IdInList(ctx.Render<Admin.Speaker.Index>(), name);
        var edit = ctx.Render<Admin.Speaker.AddEdit>(p => p.Add(x => x.Id, id));
        edit.WaitForAssertion(() => Assert.Equal(name + "@example.com", edit.Find("input[name='request.Email']").GetAttribute("value")), Wait);
    }

    [Fact]
    public async Task A_photo_removed_after_its_upload_leaves_the_speaker_unsent()
    {
        using var ctx = await AdminAsync();
        var cut = FillSpeaker(ctx, AppTestContext.Unique("speaker"), "09121112233");
        // The danger button removes the uploaded photo, and the submit must then stop at
        // validation messages without any navigation.
        cut.Find("button.btn-danger").Click();
        cut.Find("form").Submit();

        cut.WaitForAssertion(() => Assert.NotEmpty(cut.FindAll(".validation-message")), Wait);
        Assert.DoesNotContain("speakers", ctx.Get<NavigationManager>().Uri);
    }

    [Fact]
    public async Task Speaker_mobile_is_sent_in_international_form()
    {
        using var ctx = await AdminAsync();
        var sent = new List<string>();
        // The handler sees each request before it is sent and records the "mobile" field of the
        // JSON body of POSTs whose path ends with "/Speaker".
        ctx.Get<HttpClientInterceptor>().BeforeSendAsync += async (_, e) =>
        {
            if (e.Request.Method == HttpMethod.Post && e.Request.RequestUri!.AbsolutePath.EndsWith("/Speaker"))
            {
                sent.Add(JsonDocument.Parse(await e.Request.Content!.ReadAsStringAsync()).RootElement.GetProperty("mobile").GetString()!);
            }
        };

        // Two spellings: Persian digits with spaces, and "+98" followed by a leading 0 and spaces.
        // Both must reach the server as "+989123456789", so the extra 0 after 98 is dropped.
        foreach (var typed in new[] { "۰۹۱۲ ۳۴۵ ۶۷۸۹", "+98 0912 345 6789" })
        {
            // The count taken before each submit makes the wait hold until this submit's own POST
            // has been recorded.
            var count = sent.Count;
            var cut = FillSpeaker(ctx, AppTestContext.Unique("speaker"), typed);
            cut.Find("form").Submit();
            cut.WaitForAssertion(() => Assert.Equal(count + 1, sent.Count), Wait);
        }

        Assert.Equal("+989123456789 +989123456789", string.Join(" ", sent));
    }

    [Fact]
    public async Task Admin_edits_a_sponsor_and_sees_the_new_name_in_the_list()
    {
        using var ctx = await AdminAsync();
        var name = AppTestContext.Unique("sponsor");
        var link = "https://" + name + ".example";
        // Only the name is changed in the form; reopening afterwards checks that the untouched
        // link survives the edit.
        var id = int.Parse((await ctx.Get<ISponsorManager>().AddAsync(new SponsorRequest { Name_Fa = name, Logo = "/uploads/logo.png", Link = link })).Data);

        var cut = ctx.Render<Admin.Sponsor.AddEdit>(p => p.Add(x => x.Id, id));
        cut.WaitForAssertion(() => Assert.Equal(name, cut.Find("input[name='request.Name_Fa']").GetAttribute("value")), Wait);
        cut.Find("input[name='request.Name_Fa']").Change(name + "-new");
        cut.Find("form").Submit();
        WaitForPage(ctx, cut, "/sponsors/");

        SeeInList(ctx.Render<Admin.Sponsor.Index>(), name + "-new");
        var edit = ctx.Render<Admin.Sponsor.AddEdit>(p => p.Add(x => x.Id, id));
        edit.WaitForAssertion(() => Assert.Equal(link, edit.Find("input[name='request.Link']").GetAttribute("value")), Wait);
    }

    [Fact]
    public async Task Admin_sees_a_ticket_in_the_list_and_deletes_it()
    {
        using var ctx = await AdminAsync();
        var name = AppTestContext.Unique("ticket");
        await ctx.Get<ITicketManager>().AddAsync(new TicketRequest { Name_Fa = name, Name_En = name });

        var cut = ctx.Render<Admin.Ticket.Index>();

        SeeInList(cut, name);
        DeleteInList(cut, name);
    }

    [Fact]
    public async Task Admin_sees_a_ticket_group_in_the_list_and_deletes_it()
    {
        using var ctx = await AdminAsync();
        var name = AppTestContext.Unique("group");
        await ctx.Get<ITicketGroupManager>().AddAsync(new TicketGroupRequest { Name_Fa = name, Name_En = name });

        var cut = ctx.Render<Admin.TicketGroup.Index>();

        SeeInList(cut, name);
        DeleteInList(cut, name);
    }

    [Fact]
    public async Task Admin_sees_a_price_tier_of_a_ticket_and_deletes_it()
    {
        using var ctx = await AdminAsync();
        var ticketId = int.Parse((await ctx.Get<ITicketManager>().AddAsync(new TicketRequest { Name_Fa = AppTestContext.Unique("ticket") })).Data);
        // The price is kept as text because it is searched as text in the list, and it is parsed
        // to decimal only for the request.
        var price = Random.Shared.Next(100000, 999999).ToString();
        await ctx.Get<ITicketPriceManager>().AddAsync(new TicketPriceRequest { Price_Fa = decimal.Parse(price) }, ticketId);

        // The TicketId parameter makes the page list only the price tiers of this ticket.
        var cut = ctx.Render<Admin.TicketPrice.Index>(p => p.Add(x => x.TicketId, ticketId));

        SeeInList(cut, price);
        DeleteInList(cut, price);
    }

    private static async Task<string> AddInterviewTimeAsync(AppTestContext ctx)
    {
        // A random minute offset, up to 500000 minutes (about 347 days) after 2031-01-01, keeps
        // each run's time apart. The returned text is DateTime.ToString() in the current culture,
        // the form the list is searched for.
        var start = new DateTime(2031, 1, 1).AddMinutes(Random.Shared.Next(1, 500000));
        Assert.True((await ctx.Get<ITimeManager>().AddAsync(new TimeRequest { Start = start, End = start.AddMinutes(30) })).Succeeded);
        return start.ToString();
    }

    [Fact]
    public async Task Admin_sees_an_interview_time_in_the_list_and_deletes_it()
    {
        using var ctx = await AdminAsync();
        var start = await AddInterviewTimeAsync(ctx);

        var cut = ctx.Render<Admin.Time.Index>();

        SeeInList(cut, start);
        DeleteInList(cut, start);
    }

    [Fact]
    public async Task Interview_times_filtered_to_reserved_leave_out_the_free_ones()
    {
        using var ctx = await AdminAsync();
        var start = await AddInterviewTimeAsync(ctx);
        var cut = ctx.Render<Admin.Time.Index>();
        SeeInList(cut, start);

        // Filters the list with option "True" and runs the search. The new time is free, so it
        // must disappear along with every row showing the free-status text.
        cut.Find(".list-toolbar select").Change("True");
        cut.Find(".list-search button").Click();

        cut.WaitForAssertion(() => Assert.DoesNotContain("آزاد", cut.Find("tbody").TextContent), Wait);
        Assert.DoesNotContain(start, cut.Find("tbody").TextContent);
    }

    [Fact]
    public async Task Admin_sees_user_content_in_the_list_and_deletes_it()
    {
        using var ctx = await AdminAsync();
        var title = AppTestContext.Unique("ugc");
        await ctx.Get<IUgcManager>().AddAsync(new UgcRequest { Title_Fa = title, Title_En = title });

        var cut = ctx.Render<Admin.Ugc.Index>();

        SeeInList(cut, title);
        DeleteInList(cut, title);
    }

    [Fact]
    public async Task Admin_adds_a_competition_to_the_catalogue_and_sees_it_in_the_list()
    {
        using var ctx = await AdminAsync();
        var title = AppTestContext.Unique("contest");
        var cut = ctx.Render<Admin.BootcampRegistration.AddEdit>();
        // The form has two file inputs, and both are uploaded, at positions 0 and 1, before the
        // type and title are set.
        AppTestContext.Upload(cut);
        AppTestContext.Upload(cut, 1);
        cut.Find("select[name='_request.Type']").Change("2");
        cut.Find("input[name='_request.Title']").Change(title);
        cut.Find("form").Submit();
        WaitForPage(ctx, cut, "/bootcampRegistrations/");

        // Reopening by the id from the list checks that the chosen type "2" was stored.
        var id = IdInList(ctx.Render<Admin.BootcampRegistration.Index>(), title);
        var edit = ctx.Render<Admin.BootcampRegistration.AddEdit>(p => p.Add(x => x.Id, id));
        edit.WaitForAssertion(() => Assert.Equal("2", edit.Find("select[name='_request.Type']").GetAttribute("value")), Wait);
    }
}

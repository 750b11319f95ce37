/*
 * Drives admin and visitor pages end to end through bUnit, then checks what was stored by calling
 * the client managers directly. Each test renders a page in the test's own AppTestContext, which
 * is signed in as admin first. The test types into the page's form-control fields, submits, and
 * waits for navigation to the expected list path. Open, Fill, Act and Send form the core: Open
 * renders with parameters, Fill waits for loaded values and types, Act runs a find-and-act on the
 * renderer, and Send submits and watches the navigation history. Tests that act as another user
 * sign in through SignInAsync and call SignInAsAdminAsync again before opening admin pages.
 */
using System.Reflection;
using AngleSharp.Dom;
using Bunit;
using Bunit.TestDoubles;
using Microsoft.AspNetCore.Components;
using Microsoft.Extensions.Localization;
using Presentation.Client.Infrastructure.Managers.BootcampRegistration;
using Presentation.Client.Infrastructure.Managers.Booth;
using Presentation.Client.Infrastructure.Managers.Dalsatec;
using Presentation.Client.Infrastructure.Managers.Faq;
using Presentation.Client.Infrastructure.Managers.Field;
using Presentation.Client.Infrastructure.Managers.Form;
using Presentation.Client.Infrastructure.Managers.Identity.Authentication;
using Presentation.Client.Infrastructure.Managers.Identity.Roles;
using Presentation.Client.Infrastructure.Managers.Identity.Users;
using Presentation.Client.Infrastructure.Managers.JobPosition;
using Presentation.Client.Infrastructure.Managers.Meeting;
using Presentation.Client.Infrastructure.Managers.MeetingHall;
using Presentation.Client.Infrastructure.Managers.MeetingHallRoom;
using Presentation.Client.Infrastructure.Managers.MeetingTime;
using Presentation.Client.Infrastructure.Managers.Mentor;
using Presentation.Client.Infrastructure.Managers.MentorField;
using Presentation.Client.Infrastructure.Managers.News;
using Presentation.Client.Infrastructure.Managers.Payment;
using Presentation.Client.Infrastructure.Managers.Snack;
using Presentation.Client.Infrastructure.Managers.Time;
using Presentation.Client.Infrastructure.Managers.Ugc;
using Shared.Requests.Exhibition.Booth;
using Shared.Requests.Exhibition.Form;
using Shared.Requests.Exhibition.MeetingHall;
using Shared.Requests.Exhibition.MeetingTime;
using Shared.Requests.Exhibition.Mentor;
using Shared.Requests.Exhibition.Ticket;
using Shared.Requests.Identity;
using Shared.Resources;
using Shared.Responses.Exhibition.BootcampRegistration;
using A = Presentation.Client.Pages.Admin;
using P = Presentation.Client.Pages;

namespace Presentation.Client.Tests.Jobs;

/// <summary>
/// xUnit builds a new instance for each test, so every test gets a fresh context, and
/// InitializeAsync signs it in as admin before the test body runs.
/// </summary>
public class LinkedPagesTests : IAsyncLifetime
{
    /// <summary>
    /// Fill and the visitor form test use this selector, which matches inputs and textareas
    /// together in document order. A values array must therefore follow the page's field order,
    /// whatever the element kind.
    /// </summary>
    private const string Fields = "input.form-control, textarea.form-control";
    /// <summary>
    /// Every user made by NewUserAsync gets this password, and SignInAsync uses it by default.
    /// </summary>
    private const string Password = "Pass@1234";
    /// <summary>
    /// This is the one timeout for every WaitForAssertion and WaitForState here, because pages fill
    /// in only after their server calls return.
    /// </summary>
    private static readonly TimeSpan Wait = TimeSpan.FromSeconds(10);
    private readonly AppTestContext ctx = new();

    public Task InitializeAsync() => ctx.SignInAsAdminAsync();

    public async Task DisposeAsync() => await ctx.DisposeAsync();

    /// <summary>
    /// The cast exposes History, which Send counts to tell a new navigation from one that happened
    /// earlier.
    /// </summary>
    private BunitNavigationManager Nav => (BunitNavigationManager)ctx.Get<NavigationManager>();

    private static string Unique(string prefix) => AppTestContext.Unique(prefix);

    /// <summary>
    /// Next(1000000, 9999999) yields seven digits from 1000000 to 9999998, so the result is always
    /// eleven characters, for example "0912" + 4821907 gives "09124821907".
    /// </summary>
    private static string NewMobile() => "0912" + Random.Shared.Next(1000000, 9999999);

    /// <summary>
    /// Each pair becomes a component parameter, so Name must match a parameter property of T and
    /// Value must have that property's type. That is why callers cast ids to int? where the page
    /// declares a nullable Id.
    /// </summary>
    private IRenderedComponent<T> Open<T>(params (string Name, object Value)[] parameters) where T : IComponent
        => ctx.Render<T>(b =>
        {
            b.OpenComponent<T>(0);
            foreach (var (name, value) in parameters)
            {
                b.AddAttribute(1, name, value);
            }
            b.CloseComponent();
        });

    /// <summary>Renders the page, waits for its first field to show the loaded value, then types the values into its fields.</summary>
    private IRenderedComponent<T> Fill<T>(string loaded, string[] values, params (string, object)[] parameters) where T : IComponent
    {
        var cut = Open<T>(parameters);
        // A null loaded value means an add page, with nothing to wait for.
        if (loaded != null)
        {
            // Edit pages fetch their model after the first render, so typing starts only once the
            // first field shows the stored value. Otherwise the load could land on top of the
            // typed text.
            cut.WaitForAssertion(() => Assert.Equal(loaded, cut.Find(Fields).GetAttribute("value")), Wait);
        }
        for (var i = 0; i < values.Length; i++)
        {
            // Copies the loop counter and value into locals for the lambda.
            var (index, value) = (i, values[i]);
            // FindAll runs again for each value because a Change can re-render and replace the
            // elements. Value i goes to field i, so ["x", "y"] fills fields 0 and 1 and later
            // fields keep what they had.
            Act(cut, () => cut.FindAll(Fields)[index].Change(value));
        }
        return cut;
    }

    /// <summary>Finds and acts in one step on the renderer, so that no render comes between.</summary>
    private static void Act<T>(IRenderedComponent<T> cut, Action action) where T : IComponent
        => cut.InvokeAsync(action).GetAwaiter().GetResult();

    /// <summary>Sends the form (or clicks the button) and waits for the page to go on to the path.</summary>
    private void Send<T>(IRenderedComponent<T> cut, string path, string button = null) where T : IComponent
    {
        // Only a navigation after this point counts, so a NavigateTo done earlier in the test
        // cannot satisfy the check.
        var before = Nav.History.Count;
        // With no button selector the form element is submitted; otherwise that element is
        // clicked.
        Act(cut, () => { if (button == null) cut.Find("form").Submit(); else cut.Find(button).Click(); });
        // The check needs both a new history entry and a URI ending in the path, ignoring case, so
        // "/meetinghalls" matches "/meetingHalls". If it times out, the message carries the text
        // of any .alert on the page.
        cut.WaitForAssertion(() => Assert.True(Nav.History.Count > before && Nav.Uri.EndsWith(path, StringComparison.OrdinalIgnoreCase), string.Join(" ", cut.FindAll(".alert").Select(e => e.TextContent))), Wait);
    }

    /// <summary>Creates an item through the add page, then renames it through the edit page; gives its id.</summary>
    private async Task<int> AddAndEdit<T>(string listPath, Func<string, Task<int>> find, params string[] values) where T : IComponent
    {
        // The add round types every value. The find delegate then looks the item up by values[0],
        // the unique name, to get its id.
        Send(Fill<T>(null, values), listPath);
        var id = await find(values[0]);
        // The edit round waits for the name to load and retypes only the first field as name +
        // "-edited". The tests then check that the other fields kept their first values.
        Send(Fill<T>(values[0], [values[0] + "-edited"], ("Id", (int?)id)), listPath);
        return id;
    }

    /// <summary>
    /// Gives the first body row having a cell whose trimmed text equals cell exactly, or null when
    /// none does.
    /// </summary>
    private static IElement Row<T>(IRenderedComponent<T> cut, string cell) where T : IComponent
        => cut.FindAll("tbody tr").FirstOrDefault(r => r.Children.Any(td => td.TextContent.Trim() == cell));

    private static void SeeRow<T>(IRenderedComponent<T> cut, string cell) where T : IComponent
        => cut.WaitForAssertion(() => Assert.NotNull(Row(cut, cell)), Wait);

    /// <summary>
    /// Find throws until an anchor with exactly this href exists, so the wait retries until the
    /// link renders.
    /// </summary>
    private static void SeeLink<T>(IRenderedComponent<T> cut, string href) where T : IComponent
        => cut.WaitForAssertion(() => cut.Find($"a[href='{href}']"), Wait);

    /// <summary>Opens the list on its last page (new items are last), deletes the row through the Confirm dialog and sees it go.</summary>
    private void DeleteFromList<T>(string cell) where T : IComponent
    {
        var cut = Open<T>();
        // The pager only makes sense once rows have loaded.
        cut.WaitForState(() => cut.FindAll("tbody tr").Count > 0, Wait);
        // If the list has no page links, LastOrDefault gives null and no click happens, so the
        // first page is searched.
        Act(cut, () => cut.FindAll(".page-link").LastOrDefault()?.Click());
        SeeRow(cut, cell);
        ConfirmDelete(cut, cell);
    }

    private static void ConfirmDelete<T>(IRenderedComponent<T> cut, string cell) where T : IComponent
    {
        // The row's danger button opens the confirm dialog, whose own danger button does the
        // delete. The row must then disappear.
        Act(cut, () => Row(cut, cell).QuerySelector("a.btn-danger").Click());
        Act(cut, () => cut.Find(".modal .btn-danger").Click());
        cut.WaitForAssertion(() => Assert.Null(Row(cut, cell)), Wait);
    }

    private async Task SignInAsync(string mobile, string password = Password)
    {
        var result = await ctx.Get<IAuthenticationManager>().Login(new TokenRequest { Mobile = mobile, Password = password });
        // The login's Title is the assertion message, so a refused sign-in shows the server's
        // reason.
        Assert.True(result.Succeeded, result.Title);
    }

    private async Task<(int Id, string Mobile)> NewUserAsync(string name)
    {
        var mobile = NewMobile();
        var added = await ctx.Get<IUserManager>().AddUserAsync(new AddEditUserRequest { Mobile = mobile, Password = Password, FullName_Fa = name });
        Assert.True(added.Succeeded, added.Title);
        // Data carries the new user's id as text.
        return (int.Parse(added.Data), mobile);
    }

    /// <summary>A form with one text input of its own.</summary>
    private async Task<(int FormId, int InputId, string Name)> NewFormAsync()
    {
        var forms = ctx.Get<IFormManager>();
        var name = Unique("form");
        // Name_Fa and Name_En get the same unique name. The input is named name + "-q", which the
        // visitor test looks for on the fill page.
        var formId = int.Parse((await forms.AddFormAsync(new FormRequest { Name_Fa = name, Name_En = name })).Data);
        var inputId = int.Parse((await forms.AddFormInputAsync(new FormInputRequest { Name_Fa = name + "-q", TypeId = 1, Required = true })).Data);
        // UpdateFormInputsAsync links the new input to the form; without it the form would have no
        // field to answer.
        Assert.True((await forms.UpdateFormInputsAsync(formId, new UpdateFormInputsRequest { InputIds = new() { inputId } })).Succeeded);
        return (formId, inputId, name);
    }

    private async Task<int> NewTicketAsync(string name)
        => int.Parse((await ctx.Get<ITicketManager>().AddAsync(new TicketRequest { Name_Fa = name })).Data);

    [Fact]
    public async Task Admin_adds_and_edits_a_faq()
    {
        var faqs = ctx.Get<IFaqManager>();
        var name = Unique("faq");
        // The search argument narrows the list to the unique name, and Single fails unless exactly
        // one item matches. The four values go to the question and answer fields in order, and the
        // test checks the English answer survived the rename.
        var id = await AddAndEdit<A.Faq.AddEdit>("/faqs", async n => (await faqs.GetAllAsync(1, 10, n)).Data.Items.Single().Id, name, "q", "a-fa", "a-en");
        var faq = (await faqs.GetByIdAsync(id)).Data;
        Assert.Equal((name + "-edited", "a-en"), (faq.Question_Fa, faq.Answer_En));
    }

    [Fact]
    public async Task Admin_adds_and_edits_a_news_item()
    {
        var news = ctx.Get<INewsManager>();
        var name = Unique("news");
        var id = await AddAndEdit<A.News.AddEdit>("/newses", async n => (await news.GetAllAsync(1, 10, n)).Data.Items.Single().Id, name, "t", "c-fa", "c-en");
        var item = (await news.GetByIdAsync(id)).Data;
        Assert.Equal((name + "-edited", "c-en"), (item.Title_Fa, item.Content_En));
    }

    [Fact]
    public async Task Admin_adds_and_edits_a_snack()
    {
        var snacks = ctx.Get<ISnackManager>();
        var name = Unique("snack");
        // The capacity field gets "40", read back as the decimal 40m.
        var id = await AddAndEdit<A.Snack.AddEdit>("/snacks", async n => (await snacks.GetAllAsync(1, 10, n)).Data.Items.Single().Id, name, "s", "40");
        var snack = (await snacks.GetByIdAsync(id)).Data;
        Assert.Equal((name + "-edited", 40m), (snack.Name_Fa, snack.TotalCapacity));
    }

    [Fact]
    public async Task Admin_adds_and_edits_user_content()
    {
        var ugcs = ctx.Get<IUgcManager>();
        var name = Unique("ugc");
        var id = await AddAndEdit<A.Ugc.AddEdit>("/ugcs", async n => (await ugcs.GetAllAsync(1, 10, n)).Data.Items.Single().Id, name, "t", "d-fa", "d-en");
        var ugc = (await ugcs.GetByIdAsync(id)).Data;
        Assert.Equal((name + "-edited", "d-en"), (ugc.Title_Fa, ugc.Description_En));
    }

    [Fact]
    public async Task Admin_adds_and_edits_a_job_position()
    {
        var jobs = ctx.Get<IJobPositionManager>();
        var name = Unique("job");
        // Job positions are fetched as one page of up to 1000 and filtered here by title, with no
        // search argument.
        var id = await AddAndEdit<A.JobPosition.AddEdit>("/jobPositions", async n => (await jobs.GetAllAsync(1, 1000)).Data.Items.Single(j => j.Title_Fa == n).Id, name, "job-en");
        var job = (await jobs.GetByIdAsync(id)).Data;
        Assert.Equal((name + "-edited", "job-en"), (job.Title_Fa, job.Title_En));
    }

    [Fact]
    public async Task Admin_adds_and_edits_a_ticket()
    {
        var tickets = ctx.Get<ITicketManager>();
        var name = Unique("ticket");
        var id = await AddAndEdit<A.Ticket.AddEdit>("/tickets", async n => (await tickets.GetAllAsync(1, 1000)).Data.Items.Single(t => t.Name_Fa == n).Id, name, "t", "d-fa", "d-en");
        var ticket = (await tickets.GetByIdAsync(id)).Data;
        Assert.Equal((name + "-edited", "d-en"), (ticket.Name_Fa, ticket.Description_En));
    }

    [Fact]
    public async Task Admin_adds_and_edits_a_ticket_group()
    {
        var groups = ctx.Get<ITicketGroupManager>();
        var name = Unique("group");
        var id = await AddAndEdit<A.TicketGroup.AddEdit>("/ticketGroups", async n => (await groups.GetAllAsync(1, 1000)).Data.Items.Single(g => g.Name_Fa == n).Id, name, "g", "d-fa", "d-en");
        var group = (await groups.GetByIdAsync(id)).Data;
        Assert.Equal((name + "-edited", "d-en"), (group.Name_Fa, group.Description_En));
    }

    [Fact]
    public async Task Admin_adds_and_edits_a_history_entry()
    {
        var entries = ctx.Get<IInotexManager>();
        var name = Unique("inotex");
        var id = await AddAndEdit<A.Inotex.AddEdit>("/inotexs", async n => (await entries.GetAllAsync(1, 10, n)).Data.Items.Single().Id, name, "e", "d-fa", "d-en");
        var entry = (await entries.GetByIdAsync(id)).Data;
        Assert.Equal((name + "-edited", "d-en"), (entry.Name_Fa, entry.Description_En));
    }

    [Fact]
    public async Task Admin_gives_a_ticket_a_price_and_edits_it_from_the_price_list()
    {
        var prices = ctx.Get<ITicketPriceManager>();
        var ticketId = await NewTicketAsync(Unique("priced"));
        var list = $"/ticketPrices/{ticketId}";
        // The four fields take the price, the value 15, and the start and end as ISO text. The add
        // page gets the ticket id as a parameter, and the list path includes that id.
        Send(Fill<A.TicketPrice.AddEdit>(null, ["1500", "15", "2026-01-01T00:00:00", "2030-01-01T00:00:00"], ("TicketId", (int?)ticketId)), list);
        var price = (await prices.GetAllAsync(1, 10, ticketId)).Data.Items.Single();
        // Only the price and end date are compared; the start is not checked.
        Assert.Equal((1500m, new DateTime(2030, 1, 1)), (price.Price_Fa, price.EndDate));

        var href = $"/ticketPrice/edit/{price.Id}?ticketId={ticketId}";
        // The price list must show an edit link carrying both the price id and the ticket id in
        // its query.
        SeeLink(Open<A.TicketPrice.Index>(("TicketId", ticketId)), href);
        // Navigating first makes the link's URL, query included, the current URI when the edit
        // page renders, as a click would.
        Nav.NavigateTo(href);
        Send(Fill<A.TicketPrice.AddEdit>("1500", ["2500"], ("Id", (int?)price.Id)), list);
        Assert.Equal(2500m, (await prices.GetByIdAsync(price.Id, ticketId)).Data.Price_Fa);
    }

    [Fact]
    public async Task Lists_offer_the_create_page_beside_them_only_where_it_exists()
    {
        var ticketId = await NewTicketAsync(Unique("listed"));
        Nav.NavigateTo($"/ticketPrices/{ticketId}");
        // A ticket's price list offers a create link ending in that ticket's id.
        SeeLink(Open<A.TicketPrice.Index>(("TicketId", ticketId)), $"/ticketPrice/create/{ticketId}");
        Nav.NavigateTo("/booths");
        var booths = Open<A.Booth.Index>();
        // The table appearing in the markup shows the booth list has rendered, so the empty check
        // below is not made too early.
        booths.WaitForAssertion(() => Assert.Contains("table", booths.Markup), Wait);
        Assert.Empty(booths.FindAll("a[href$='/create']"));
    }

    [Fact]
    public async Task Admin_adds_and_moves_an_interview_time()
    {
        var times = ctx.Get<ITimeManager>();
        // The start is 2031-01-01 plus up to 999,999 random minutes, about 694 days. Runs
        // therefore rarely share a start, and the time is looked up below by its exact Start.
        var start = new DateTime(2031, 1, 1).AddMinutes(Random.Shared.Next(1_000_000));
        // Formats a date as the text typed into the time fields, for example 2031-01-01T10:00:00.
        string Text(DateTime d) => d.ToString("yyyy-MM-ddTHH:mm:ss");
        Send(Fill<A.Time.AddEdit>(null, [Text(start), Text(start.AddMinutes(30))]), "/times");
        var id = (await times.GetAllAsync(1, 1000, null, null)).Data.Items.Single(t => t.Start == start).Id;
        // Only the start field is retyped, 30 minutes earlier. A 10:00 to 10:30 slot becomes 09:30
        // to 10:30, which the assertion expects.
        Send(Fill<A.Time.AddEdit>(Text(start), [Text(start.AddMinutes(-30))], ("Id", (int?)id)), "/times");
        var time = (await times.GetByIdAsync(id)).Data;
        Assert.Equal((start.AddMinutes(-30), start.AddMinutes(30)), (time.Start, time.End));
    }

    [Fact]
    public async Task Admin_sets_up_an_online_meeting_from_a_mentorship_request_and_renames_it()
    {
        var meetings = ctx.Get<IMeetingManager>();
        var (mentor, user) = (Unique("mentor"), Unique("user"));
        var title = mentor + " - " + user;
        // The create page takes mentor and user details as parameters and shows "mentor - user" as
        // its first field. Nothing is typed (empty values); the fields are only checked.
        var cut = Fill<A.Meeting.AddEdit>(title, [], ("MentorName", mentor), ("MentorMobile", "09120000001"), ("UserName", user), ("UserPhone", "989120000002"));
        // The four .col-md-5 inputs show the parameters in the order they were passed.
        Assert.Equal(new[] { mentor, "09120000001", user, "989120000002" }, cut.FindAll(".col-md-5 input").Select(i => i.GetAttribute("value")));
        Send(cut, "/meetings");
        var id = (await meetings.GetAllAsync(1, 1000)).Data.Items.Single(m => m.Name == title).Id;

        Send(Fill<A.Meeting.AddEdit>(title, [mentor + "-edited"], ("Id", (int?)id)), "/meetings");
        var meeting = (await meetings.GetByIdAsync(id)).Data;
        // After renaming, the first participant still has the mentor's phone number.
        Assert.Equal((mentor + "-edited", "09120000001"), (meeting.Name, meeting.Participants[0].PhoneNumber));
    }

    [Fact]
    public async Task Admin_adds_edits_and_deletes_a_meeting_hall()
    {
        var halls = ctx.Get<IMeetingHallManager>();
        var name = Unique("hall");
        var id = await AddAndEdit<A.MeetingHall.AddEdit>("/meetinghalls", async n => (await halls.GetAllAsync(1, 1000)).Data.Items.Single(h => h.Name_Fa == n).Id, name, "hall-en");
        // The delete looks for the edited name, since the edit round renamed the hall.
        DeleteFromList<A.MeetingHall.Index>(name + "-edited");
        Assert.False((await halls.GetByIdAsync(id)).Succeeded);
    }

    [Fact]
    public async Task Admin_adds_a_room_to_a_chosen_hall_and_edits_it()
    {
        var rooms = ctx.Get<IMeetingHallRoomManager>();
        // The hall is made through the manager so the room page has a known hall to choose.
        var hallId = int.Parse((await ctx.Get<IMeetingHallManager>().AddAsync(new MeetingHallRequest { Name_Fa = Unique("hall") })).Data);
        var name = Unique("room");

        var cut = Fill<A.MeetingHallRoom.AddEdit>(null, [name, "room-en"]);
        // The hall options load after render, so the test waits for this hall's option before
        // selecting it.
        cut.WaitForAssertion(() => cut.Find($"option[value='{hallId}']"), Wait);
        Act(cut, () => cut.Find("select").Change(hallId.ToString()));
        // After adding, the page goes to the room list of the chosen hall; after editing it goes
        // to the hall list, as the next Send expects.
        Send(cut, $"/meetingHallRooms/{hallId}");
        var id = (await rooms.GetAllAsync(1, 10, hallId)).Data.Items.Single().Id;

        Send(Fill<A.MeetingHallRoom.AddEdit>(name, [name + "-edited"], ("Id", (int?)id)), "/meetinghalls");
        var room = (await rooms.GetByIdAsync(id)).Data;
        Assert.Equal((name + "-edited", "room-en"), (room.Name_Fa, room.Name_En));
    }

    [Fact]
    public async Task Admin_deletes_a_meeting_time_from_the_list()
    {
        var times = ctx.Get<IMeetingTimeManager>();
        var id = int.Parse((await times.AddAsync(new MeetingTimeRequest { Start = new DateTime(2031, 2, 1, 10, 0, 0), End = new DateTime(2031, 2, 1, 11, 0, 0), Price_Fa = 1 })).Data);
        // Meeting times have no name column, so the row is found by the id cell.
        DeleteFromList<A.MeetingTime.Index>(id.ToString());
        Assert.False((await times.GetByIdAsync(id)).Succeeded);
    }

    [Fact]
    public async Task Admin_adds_a_role_with_a_permission_and_renames_it()
    {
        var roles = ctx.Get<IRoleManager>();
        var name = Unique("role");
        var cut = Fill<A.Roles.AddEdit>(null, [name]);
        // The permission checkboxes render after a load, so the test waits for this one before
        // checking it.
        cut.WaitForAssertion(() => cut.Find("#permission2"), Wait);
        Act(cut, () => cut.Find("#permission2").Change(true));
        Send(cut, "/roles");
        var id = (await roles.GetAllAsync(name, 1, 10, null, null)).Data.Items.Single().Id;

        Send(Fill<A.Roles.AddEdit>(name, [name + "-edited"], ("Id", (int?)id)), "/roles");
        var role = (await roles.GetAsync(id)).Data;
        Assert.Equal(name + "-edited", role.Name);
        // The role must end with exactly one permission, BoothManagement, and keep it through the
        // rename.
        Assert.Equal(new[] { "BoothManagement" }, role.Permissions);
    }

    [Fact]
    public async Task Admin_adds_a_form_edits_it_and_gives_it_an_input()
    {
        var forms = ctx.Get<IFormManager>();
        var name = Unique("form");
        // The third field gets name, which the assertion later reads as the slug. The edit changes
        // only the first field, so the slug stays name.
        var id = await AddAndEdit<A.Form.AddEdit>("/forms", async n => (await forms.GetFormsAsync(1, 1000)).Data.Items.Single(f => f.Name_Fa == n).Id, name, "form-en", name);
        // This input is not linked to the form yet; the Inputs page links it.
        var inputId = int.Parse((await forms.AddFormInputAsync(new FormInputRequest { Name_Fa = name + "-q", TypeId = 1 })).Data);

        var cut = Open<A.Form.Inputs>(("Id", id));
        SeeRow(cut, inputId.ToString());
        // Each row of the Inputs page has its own checkbox, found here by the input's id cell.
        Act(cut, () => Row(cut, inputId.ToString()).QuerySelector("input[type=checkbox]").Change(true));
        // This page saves through its success button rather than a form submit, then returns to
        // /forms.
        Send(cut, "/forms", "button.btn-hero-success");
        var form = (await forms.GetFormByIdAsync(id)).Data;
        Assert.Equal((name + "-edited", name), (form.Name_Fa, form.Slug));
        // The form must end with exactly this one input.
        Assert.Equal(new[] { inputId }, (await forms.GetFormAndInputsByIdAsync(id)).Data.Inputs.Select(i => i.Id));
    }

    [Fact]
    public async Task Admin_deletes_a_form_input_from_the_list()
    {
        var forms = ctx.Get<IFormManager>();
        var name = Unique("input");
        var id = int.Parse((await forms.AddFormInputAsync(new FormInputRequest { Name_Fa = name, TypeId = 1 })).Data);
        DeleteFromList<A.FormInput.Index>(name);
        Assert.False((await forms.GetFormInputByIdAsync(id)).Succeeded);
    }

    [Fact]
    public async Task Admin_adds_edits_and_deletes_a_mentor()
    {
        var mentors = ctx.Get<IMentorManager>();
        var name = Unique("mentor");
        var id = await AddAndEdit<A.Mentor.AddEdit>("/mentors", async n => (await mentors.GetAllAsync(1, 1000)).Data.Items.Single(m => m.FullName_Fa == n).Id, name, "mentor-en", "09120000003");
        DeleteFromList<A.Mentor.Index>(name + "-edited");
        Assert.False((await mentors.GetByIdAsync(id)).Succeeded);
    }

    [Fact]
    public async Task Admin_adds_edits_and_deletes_a_mentor_field()
    {
        var fields = ctx.Get<IMentorFieldManager>();
        var name = Unique("mfield");
        var id = await AddAndEdit<A.MentorField.AddEdit>("/mentorfields", async n => (await fields.GetAllAsync(1, 1000)).Data.Items.Single(f => f.Name_Fa == n).Id, name, "field-en");
        DeleteFromList<A.MentorField.Index>(name + "-edited");
        Assert.False((await fields.GetByIdAsync(id)).Succeeded);
    }

    [Fact]
    public async Task Admin_adds_edits_and_deletes_a_booth_field()
    {
        var fields = ctx.Get<IFieldManager>();
        var name = Unique("bfield");
        var add = Fill<A.Field.AddEdit>(null, [name, "field-en"]);
        // The page's select must have a value before saving; "1" is chosen.
        Act(add, () => add.Find("select").Change("1"));
        Send(add, "/fields");
        var id = (await fields.GetAllAsync(1, 10, name)).Data.Items.Single().Id;
        Send(Fill<A.Field.AddEdit>(name, [name + "-edited"], ("Id", (int?)id)), "/fields");
        DeleteFromList<A.Field.Index>(name + "-edited");
        Assert.False((await fields.GetByIdAsync(id)).Succeeded);
    }

    [Fact]
    public async Task Admin_adds_a_user_who_can_then_sign_in_with_the_password()
    {
        var mobile = NewMobile();
        // The five fields take the mobile, names, email and password. The sign-in that follows
        // proves the typed password was stored for that mobile.
        Send(Fill<A.Users.Create>(null, [mobile, Unique("user"), "user-en", "u@example.com", "Given@123"]), "/users");
        await SignInAsync(mobile, "Given@123");
    }

    [Fact]
    public async Task Admin_gives_a_user_a_ticket()
    {
        var (userId, _) = await NewUserAsync(Unique("holder"));
        var ticketId = await NewTicketAsync(Unique("free"));
        var cut = Open<A.Users.AddTickets>(("Id", userId));
        // Each ticket has a checkbox with id "ticket" plus its ticket id, which appears once the
        // ticket list loads.
        cut.WaitForAssertion(() => cut.Find($"#ticket{ticketId}"), Wait);
        Act(cut, () => cut.Find($"#ticket{ticketId}").Change(true));
        Send(cut, "/users");
        // The user must hold exactly this ticket.
        Assert.Equal(new[] { ticketId }, (await ctx.Get<IUserManager>().GetUserByIdAsync(userId)).Data.Ticket.Select(t => t.Id));
    }

    [Fact]
    public async Task Invoice_pages_list_the_users_booth_invoice()
    {
        var (_, mobile) = await NewUserAsync(Unique("exhibitor"));
        // From here the context acts as the new user, so the booth and invoice belong to that
        // user.
        await SignInAsync(mobile);
        var booths = ctx.Get<IBoothManager>();
        var booth = await booths.RegisterBoothAsync(new RegisterBoothRequest { Name_Fa = Unique("booth"), TypeId = 1, RentOptionId = 1, RentOptionVariant = 1, BoothFieldId = 1, CountryId = 2, Law = true });
        Assert.True(booth.Succeeded, booth.Title);
        // Buying one extra exhibitor creates the invoice whose id the three pages must list.
        var invoice = (await booths.BuyExtraExhibitorAsync(new BuyExtraExhibitorRequest { ExtraCount = 1 })).Data.Id;
        // The bank URL request must succeed before the pages are checked.
        Assert.True((await ctx.Get<IPaymentManager>().GetBankUrlAsync("http://localhost/payment/{{isSuccess}}", invoice)).Succeeded);
        var boothId = (await booths.GetBoothAsync()).Data.Id;
        // The expected status text comes from the same localizer the pages use, so the check holds
        // in any display language.
        var pending = ctx.Get<IStringLocalizer<DisplayNameResource>>()["Pending"].Value;
        void SeePending<T>(IRenderedComponent<T> cut) where T : IComponent
            => cut.WaitForAssertion(() => Assert.Equal(pending, Row(cut, invoice.ToString())?.Children[5].TextContent.Trim()), Wait);
        SeePending(Open<P.User.Payments>());

        // The last two pages need admin, so the context signs back in before opening them.
        await ctx.SignInAsAdminAsync();
        SeePending(Open<A.Payment.Index>());
        SeePending(Open<A.Payment.BoothPayments>(("Id", boothId)));
    }

    [Fact]
    public async Task Admin_sees_the_answers_of_one_submission()
    {
        var (formId, inputId, _) = await NewFormAsync();
        var answer = Unique("answer");
        var forms = ctx.Get<IFormManager>();
        // The admin context submits the answer, so the submission is recorded under the admin.
        Assert.True((await forms.RegisterFormByIdAsync(new() { new DynamicFormInputRequest { Id = inputId, Value = answer } }, formId)).Succeeded);
        var submitId = (await forms.GetAllSubmitForms(formId, 1, 10)).Data.Items.Single().Id;
        var cut = Open<A.SubmitForm.Details>(("FormId", formId), ("Id", submitId));
        SeeRow(cut, answer);
        // The details page must show the admin's mobile without any leading "+".
        Assert.Contains(AppTestContext.AdminMobile.TrimStart('+'), cut.Markup);
    }

    [Fact]
    public async Task Admin_sees_one_mentorship_request_with_a_link_to_set_up_the_meeting()
    {
        var mentor = Unique("mentor");
        var mentorId = int.Parse((await ctx.Get<IMentorManager>().AddAsync(new MentorRequest { FullName_Fa = mentor, Mobile = "09120000004" })).Data);
        var visitor = Unique("visitor");
        var (userId, mobile) = await NewUserAsync(visitor);
        // The mentorship request is made as the visitor, so it is tied to that user's id.
        await SignInAsync(mobile);
        Assert.True((await ctx.Get<IMentorManager>().RegisterAsync(new VisitorMentorShipRegisterRequest { MentorId = mentorId, Activity_Fa = "robots" })).Succeeded);

        await ctx.SignInAsAdminAsync();
        var cut = Open<A.MenorRegister.Details>(("UserId", userId), ("MentorId", mentorId));
        SeeRow(cut, "robots");
        // The meeting link carries the mentor name, the mentor mobile, the visitor name, and "98"
        // with the visitor's mobile after its first character. For example, 09121234567 becomes
        // 989121234567.
        SeeLink(cut, $"/meeting/create/{mentor}/09120000004/{visitor}/98{mobile[1..]}");
    }

    [Fact]
    public async Task Visitor_fills_a_form_then_edits_and_deletes_the_submission_among_their_own()
    {
        var (formId, inputId, name) = await NewFormAsync();
        var camps = ctx.Get<IBootcampRegistrationManager>();
        var title = Unique("camp");
        // The bootcamp is tied to the form, so its registrations page lists submissions of that
        // form.
        await camps.AddAsync(new BootcampRegistrationRequest { Title = title, RegistrationFormId = formId });
        var campId = (await camps.GetAllAsync(1, 1000)).Data.Items.Single(c => c.Title == title).Id;
        var (_, mobile) = await NewUserAsync(Unique("visitor"));
        await SignInAsync(mobile);

        var fill = Open<P.Form.Fill>(("FormId", formId));
        // The fill page shows the input's name once the form has loaded, and only then is the
        // field typed.
        fill.WaitForAssertion(() => Assert.Contains(name + "-q", fill.Markup), Wait);
        Act(fill, () => fill.Find(Fields).Change("first"));
        // Submitting the filled form leads on to /register/selecttype.
        Send(fill, "/register/selecttype");

        var cut = Open<P.Form.Registers>(("Id", campId));
        SeeRow(cut, name);
        // The first cell of the submission row holds the submission id, used below to read the
        // stored answer.
        var submitId = int.Parse(Row(cut, name).Children[0].TextContent);
        Act(cut, () => Row(cut, name).QuerySelector("a.btn-warning").Click());
        // The warning button opens an edit form on the same page, which must show the first answer
        // before it is changed.
        cut.WaitForAssertion(() => Assert.Equal("first", cut.Find("form " + Fields).GetAttribute("value")), Wait);
        Act(cut, () => cut.Find("form " + Fields).Change("second"));
        Act(cut, () => cut.Find("form").Submit());
        // The edit form closing is the sign the save finished, since this page does not navigate.
        cut.WaitForAssertion(() => Assert.Empty(cut.FindAll("form")), Wait);
        Assert.Equal("second", (await ctx.Get<IFormManager>().GetFormAndInputsBySubmitIdAsync(submitId)).Data.Inputs.Single(i => i.Id == inputId).Value);

        // The submission is deleted through the same confirm dialog used by the admin lists.
        ConfirmDelete(cut, name);
    }

    [Fact]
    public void Visitor_panel_links_to_the_visitor_pages()
    {
        var links = Open<P.Visitor.Panel>().FindAll("a").Select(a => a.GetAttribute("href")).ToList();
        // Collects the route template of every routable component in the client assembly,
        // lowercased.
        var routes = typeof(P.Visitor.Panel).Assembly.GetTypes().SelectMany(t => t.GetCustomAttributes<RouteAttribute>()).Select(r => r.Template.ToLowerInvariant());
        // The panel must have exactly these five links in this order.
        Assert.Equal(new[] { "/visitor/mytickets", "/myfavoritebooths", "/mymeetings", "/similarbooths", "/user/profile" }, links);
        // Each link must equal a whole route template. Links must therefore be lowercase, and a
        // template with parameters would not match.
        Assert.All(links, link => Assert.Contains(link, routes));
    }
}

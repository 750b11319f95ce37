/*
 * Drives the admin pages of the Blazor client through bUnit against live managers, one xUnit fact
 * per admin task: delete, search, add, edit, filter and export. Each test opens a context signed
 * in as admin, seeds data through the injected managers under unique names, renders a page, and
 * acts on it through the shared helpers. It then checks the result twice: once in the rendered
 * markup and once by reading the stored record back through a manager. The helpers retry each
 * check for up to Wait, since pages load their rows and answer their buttons asynchronously.
 */
using AngleSharp.Dom;
using Bunit;
using Microsoft.AspNetCore.Components;
using Presentation.Client.Infrastructure.Managers.Booth;
using Presentation.Client.Infrastructure.Managers.Dalsatec;
using Presentation.Client.Infrastructure.Managers.Event;
using Presentation.Client.Infrastructure.Managers.Faq;
using Presentation.Client.Infrastructure.Managers.Form;
using Presentation.Client.Infrastructure.Managers.Identity.Authentication;
using Presentation.Client.Infrastructure.Managers.Identity.Roles;
using Presentation.Client.Infrastructure.Managers.Identity.Users;
using Presentation.Client.Infrastructure.Managers.JobPosition;
using Presentation.Client.Infrastructure.Managers.Location;
using Presentation.Client.Infrastructure.Managers.Meeting;
using Presentation.Client.Infrastructure.Managers.MeetingHall;
using Presentation.Client.Infrastructure.Managers.MeetingHallRoom;
using Shared.Requests.Exhibition.Booth;
using Shared.Requests.Exhibition.DiscountCode;
using Shared.Requests.Exhibition.Event;
using Shared.Requests.Exhibition.Faq;
using Shared.Requests.Exhibition.Form;
using Shared.Requests.Exhibition.Inotex;
using Shared.Requests.Exhibition.JobPosition;
using Shared.Requests.Exhibition.Meeting;
using Shared.Requests.Exhibition.MeetingHall;
using Shared.Requests.Exhibition.MeetingHallRoom;
using Shared.Requests.Identity;
using Admin = Presentation.Client.Pages.Admin;

namespace Presentation.Client.Tests.Jobs;

public class AdminJobsTests
{
    /// <summary>
    /// Timeout for every WaitForAssertion below; a check that is still false after ten seconds
    /// fails the test.
    /// </summary>
    private static readonly TimeSpan Wait = TimeSpan.FromSeconds(10);

    /// <summary>
    /// Returns a fresh context already signed in as admin; each test owns it and disposes it
    /// through its using declaration.
    /// </summary>
    private static async Task<AppTestContext> AdminAsync()
    {
        var ctx = new AppTestContext();
        await ctx.SignInAsAdminAsync();
        return ctx;
    }

    /// <summary>
    /// Matches by substring over the whole row text, so a name that is contained in another row's
    /// text would also match; the tests rely on AppTestContext.Unique to keep names apart.
    /// </summary>
    private static bool HasRow<T>(IRenderedComponent<T> cut, string text) where T : IComponent
        => cut.FindAll("tbody tr").Any(r => r.TextContent.Contains(text));

    /// <summary>
    /// Retries until a matching row appears, which covers the delay between a page's request and
    /// its redraw.
    /// </summary>
    private static void SeeRow<T>(IRenderedComponent<T> cut, string text) where T : IComponent
        => cut.WaitForAssertion(() => Assert.True(HasRow(cut, text), "no row with " + text), Wait);

    /// <summary>
    /// Retries until no row matches, so it passes as soon as a delete or filter has been redrawn.
    /// </summary>
    private static void NoRow<T>(IRenderedComponent<T> cut, string text) where T : IComponent
        => cut.WaitForAssertion(() => Assert.False(HasRow(cut, text), "a row with " + text), Wait);

    /// <summary>
    /// Searches the whole rendered markup rather than table rows, for text shown outside the table,
    /// such as a heading.
    /// </summary>
    private static void See<T>(IRenderedComponent<T> cut, string text) where T : IComponent
        => cut.WaitForAssertion(() => Assert.Contains(text, cut.Markup), Wait);

    /// <summary>Finds and clicks in one step, so that a render in between cannot take the handler away.</summary>
    private static Task Click<T>(IRenderedComponent<T> cut, Func<IElement> find) where T : IComponent
        => cut.InvokeAsync(() => find().Click());

    /// <summary>
    /// Waiting for at least one row first lets the page's initial load finish, so that load cannot
    /// redraw over the search. A list with no rows at all therefore times out here.
    /// </summary>
    private static async Task SearchAsync<T>(IRenderedComponent<T> cut, string text) where T : IComponent
    {
        cut.WaitForAssertion(() => Assert.NotEmpty(cut.FindAll("tbody tr")), Wait);
        await cut.InvokeAsync(() => cut.Find(".list-search input").Change(text));
        await Click(cut, () => cut.Find(".list-search button"));
        // The search only counts as done when a row with the searched text is shown, not merely
        // when the button has been clicked.
        SeeRow(cut, text);
    }

    /// <summary>For lists that page but do not search: new rows come last.</summary>
    private static async Task ShowLastPageAsync<T>(IRenderedComponent<T> cut) where T : IComponent
    {
        cut.WaitForAssertion(() => Assert.NotEmpty(cut.FindAll("tbody tr")), Wait);
        // A list short enough to have no page links is already on its only page, so nothing is
        // clicked.
        if (cut.FindAll(".page-link").Count > 0)
        {
            // The index ^1 takes the last page link in document order, which is assumed to lead to
            // the final page.
            await Click(cut, () => cut.FindAll(".page-link")[^1]);
        }
    }

    /// <summary>
    /// With confirm true the modal's danger button performs the delete; with false its secondary
    /// button closes the modal without deleting.
    /// </summary>
    private static async Task DeleteAsync<T>(IRenderedComponent<T> cut, string rowText, bool confirm = true) where T : IComponent
    {
        SeeRow(cut, rowText);
        // Uses the first row containing rowText and requires that row to have a .btn-danger, since
        // the null-forgiving operator turns a missing button into an exception.
        await Click(cut, () => cut.FindAll("tbody tr").First(r => r.TextContent.Contains(rowText)).QuerySelector(".btn-danger")!);
        await Click(cut, () => cut.Find(confirm ? ".modal .btn-danger" : ".modal .btn-secondary"));
    }

    /// <summary>
    /// File inputs are skipped, so the indexes that SaveAsync and SeeValue use count only the
    /// form's other inputs. Upload fills the file inputs separately.
    /// </summary>
    private static IReadOnlyList<IElement> TextInputs<T>(IRenderedComponent<T> cut) where T : IComponent
        => cut.FindAll("form input:not([type=file])");

    /// <summary>Fills text inputs of the page's form by position, sends it and waits for the list page it goes to.</summary>
    private static async Task SaveAsync<T>(AppTestContext ctx, IRenderedComponent<T> cut, string listPath, params (int Index, string Value)[] fields) where T : IComponent
    {
        // Moving to "/" first means the EndsWith check below cannot pass on an address left over
        // from an earlier save. For example, a second save on an edit form whose list path is
        // already "/events/" would otherwise pass at once.
        ctx.Get<NavigationManager>().NavigateTo("/");
        foreach (var (index, value) in fields)
        {
            // Each field is changed in its own dispatcher call, so the form has handled one value
            // before the next is set.
            await cut.InvokeAsync(() => TextInputs(cut)[index].Change(value));
        }
        await cut.InvokeAsync(() => cut.Find("form").Submit());
        // Success is judged only by the page navigating to its list; a refused save leaves the
        // address at "/" and times out here.
        cut.WaitForAssertion(() => Assert.EndsWith(listPath, ctx.Get<NavigationManager>().Uri), Wait);
    }

    /// <summary>
    /// Reads the rendered value attribute, so on an edit page it waits until the loaded record has
    /// been written into the input.
    /// </summary>
    private static void SeeValue<T>(IRenderedComponent<T> cut, int index, string value) where T : IComponent
        => cut.WaitForAssertion(() => Assert.Equal(value, TextInputs(cut)[index].GetAttribute("value")), Wait);

    /// <summary>
    /// Random.Next excludes its upper bound, so the seven digits run from 1000000 to 9999998, e.g.
    /// "09121234567", an 11-character number.
    /// </summary>
    private static string NewMobile() => "0912" + Random.Shared.Next(1000000, 9999999);

    /// <summary>
    /// A null mobile gets a random one and a null password is passed through unchanged. The new
    /// user's id is parsed from the response's Data string.
    /// </summary>
    private static async Task<int> NewUserAsync(AppTestContext ctx, string name, string mobile = null, string password = null)
    {
        var added = await ctx.Get<IUserManager>().AddUserAsync(new AddEditUserRequest { FullName_Fa = name, Mobile = mobile ?? NewMobile(), Password = password });
        Assert.True(added.Succeeded, added.Title);
        return int.Parse(added.Data);
    }

    /// <summary>A new exhibitor registers a virtual booth (type 2, rent option 3); the admin is signed in again after.</summary>
    private static async Task<int> NewBoothAsync(AppTestContext ctx, string name, string owner)
    {
        // The owner gets a known password so the test can log in as them and register the booth
        // under that account.
        var mobile = NewMobile();
        await NewUserAsync(ctx, owner, mobile, "Pass@12345");
        Assert.True((await ctx.Get<IAuthenticationManager>().Login(new TokenRequest { Mobile = mobile, Password = "Pass@12345" })).Succeeded);
        var registered = await ctx.Get<IBoothManager>().RegisterBoothAsync(new RegisterBoothRequest
        {
            Logo = "/uploads/logo.png", Name_Fa = name, Name_En = name, About_Fa = "about", Phone = "021", WebAddress = "www.example.com",
            Email = "booth@example.com", TypeId = 2, RentOptionId = 3, CountryId = 2, Law = true,
        });
        Assert.True(registered.Succeeded, registered.Title);
        // Later calls in the test need admin rights again, so the admin session is restored before
        // looking the booth up.
        await ctx.SignInAsAdminAsync();
        // Single fails unless the name search finds exactly one booth, which the unique name is
        // meant to guarantee.
        return (await ctx.Get<IBoothManager>().GetAllBoothAsync(new GetAllBoothsRequest(), 1, 10, name, null, null)).Data.Items.Single().Id!.Value;
    }

    [Fact]
    public async Task Admin_finds_a_user_by_name_and_deletes_them()
    {
        using var ctx = await AdminAsync();
        var name = AppTestContext.Unique("user");
        await NewUserAsync(ctx, name);

        var cut = ctx.Render<Admin.Users.Index>();
        await SearchAsync(cut, name);
        // Search first so the user's row is on screen before its delete button is looked for.
        await DeleteAsync(cut, name);

        NoRow(cut, name);
        // Besides the row leaving the page, the backend search for the name must also come back
        // empty.
        Assert.Empty((await ctx.Get<IUserManager>().GetAllAsync(name, 1, 10, null, null)).Data.Items);
    }

    [Fact]
    public async Task Cancelling_the_delete_confirmation_keeps_the_user()
    {
        using var ctx = await AdminAsync();
        var name = AppTestContext.Unique("user");
        var id = await NewUserAsync(ctx, name);

        var cut = ctx.Render<Admin.Users.Index>();
        await SearchAsync(cut, name);
        await DeleteAsync(cut, name, confirm: false);

        // Cancelling must close the modal, keep the row on screen and leave the user fetchable by
        // id.
        Assert.Empty(cut.FindAll(".modal"));
        SeeRow(cut, name);
        Assert.True((await ctx.Get<IUserManager>().GetUserByIdAsync(id)).Succeeded);
    }

    [Fact]
    public async Task Admin_gives_a_user_a_role_and_takes_it_away()
    {
        using var ctx = await AdminAsync();
        var userId = await NewUserAsync(ctx, AppTestContext.Unique("user"));
        var role = AppTestContext.Unique("role");
        await ctx.Get<IRoleManager>().AddAsync(new RoleRequest { Name = role });
        // Reads the user back from the backend, so the role check does not depend on what the page
        // shows.
        async Task<bool> HasRole() => (await ctx.Get<IUserManager>().GetUserByIdAsync(userId)).Data.Roles.Any(r => r.Name == role);

        var cut = ctx.Render<Admin.Users.Roles>(p => p.Add(x => x.UserId, userId));
        // Finds the cell whose text starts with the role name, then takes the first button in that
        // cell's parent row. The button's label shows whether the role is currently held.
        IElement RoleButton() => cut.FindAll(".row > .col-md-8").First(e => e.TextContent.StartsWith(role)).ParentElement!.QuerySelector("button")!;
        // Before the click the user does not yet hold the role, so the button must show the label
        // for giving it.
        cut.WaitForAssertion(() => Assert.Equal("اضافه شود", RoleButton().TextContent), Wait);
        await Click(cut, RoleButton);
        // The label switching and the backend role both confirm the grant; the second click below
        // must reverse both.
        cut.WaitForAssertion(() => Assert.Equal("حذف", RoleButton().TextContent), Wait);
        Assert.True(await HasRole());

        // The page redraws before its request is answered, so the test waits for the click's handler.
        await cut.InvokeAsync(() => RoleButton().ClickAsync(new()));
        cut.WaitForAssertion(() => Assert.Equal("اضافه شود", RoleButton().TextContent), Wait);
        Assert.False(await HasRole());
    }

    [Fact]
    public async Task Admin_deletes_a_role_from_the_roles_list()
    {
        using var ctx = await AdminAsync();
        var role = AppTestContext.Unique("role");
        await ctx.Get<IRoleManager>().AddAsync(new RoleRequest { Name = role });

        var cut = ctx.Render<Admin.Roles.Index>();
        // Role names are unique per test, so the search isolates the new role's row.
        await SearchAsync(cut, role);
        await DeleteAsync(cut, role);

        NoRow(cut, role);
        Assert.Empty((await ctx.Get<IRoleManager>().GetAllAsync(role, 1, 10, null, null)).Data.Items);
    }

    [Fact]
    public async Task Admin_edits_a_booth_and_the_list_shows_the_change()
    {
        using var ctx = await AdminAsync();
        var name = AppTestContext.Unique("booth");
        var id = await NewBoothAsync(ctx, name, AppTestContext.Unique("owner"));

        var cut = ctx.Render<Admin.Booth.AddEdit>(p => p.Add(x => x.Id, id));
        // The first input named username on this page holds the booth's name, which is checked
        // against the seeded name once the record has loaded.
        var nameInput = () => cut.FindAll("input[name=username]")[0];
        cut.WaitForAssertion(() => Assert.Equal(name, nameInput().GetAttribute("value")), Wait);
        await cut.InvokeAsync(() => nameInput().Change(name + "x"));
        // Picks the select by one of its option texts and sets it to "2"; the assertion below
        // expects this to land in the booth's State.
        await cut.InvokeAsync(() => cut.FindAll("select").First(s => s.TextContent.Contains("منتظر جا نمایی")).Change("2"));
        await cut.InvokeAsync(() => cut.Find("form").Submit());
        cut.WaitForAssertion(() => Assert.EndsWith("/booths/", ctx.Get<NavigationManager>().Uri), Wait);

        var list = ctx.Render<Admin.Booth.Index>();
        await SearchAsync(list, name + "x");
        var booth = (await ctx.Get<IBoothManager>().GetAllBoothAsync(new GetAllBoothsRequest(), 1, 10, name + "x", null, null)).Data.Items.Single();
        // State must be 2 from the edit, while the e-mail set at registration must survive the
        // save.
        Assert.Equal((2, "booth@example.com"), (booth.State, booth.Email));
    }

    [Fact]
    public async Task Admin_booth_search_sends_the_chosen_filters_and_the_caption_clears_one()
    {
        using var ctx = await AdminAsync();
        var name = AppTestContext.Unique("booth");
        var owner = AppTestContext.Unique("owner");
        await NewBoothAsync(ctx, name, owner);
        var cut = ctx.Render<Admin.Booth.Index>();
        // Waits until the booth type select has more than its caption option, so the filter
        // options have loaded before any filtering starts.
        cut.WaitForAssertion(() => Assert.Contains(cut.FindAll("select"), e => e.TextContent.StartsWith("نوع غرفه") && e.QuerySelectorAll("option").Length > 1), Wait);
        await SearchAsync(cut, name);
        // Applies one filter change, then presses search, so every step below reaches the backend
        // with the current set of filters.
        async Task Filter(Action change)
        {
            await cut.InvokeAsync(change);
            await Click(cut, () => cut.Find(".list-search button"));
        }
        // Finds a select by the text of its first option, its caption, and chooses an option by
        // value or by text. Choosing the caption option itself clears that filter.
        Action Choose(string caption, string option) => () =>
        {
            var select = cut.FindAll("select").First(e => e.QuerySelector("option")!.TextContent.Trim() == caption);
            var chosen = select.QuerySelectorAll("option").First(o => o.GetAttribute("value") == option || o.TextContent.Trim() == option);
            // An option without a value attribute is sent with its text, matching how an HTML
            // option without a value reports one.
            select.Change(chosen.GetAttribute("value") ?? chosen.TextContent.Trim());
        };
        Action OwnerName(string text) => () => cut.Find("input[placeholder='نام و نام خانوادگی']").Change(text);

        // The booth was registered with type 2, so filtering on type 1 must hide it; going back to
        // the caption must show it again.
        await Filter(Choose("نوع غرفه", "1"));
        NoRow(cut, name);
        await Filter(Choose("نوع غرفه", "نوع غرفه"));
        SeeRow(cut, name);
        // The state and virtual-booth filters follow the same pattern: a value that excludes the
        // new booth hides its row, and the caption brings it back.
        await Filter(Choose("وضعیت", "1"));
        NoRow(cut, name);
        await Filter(Choose("وضعیت", "وضعیت"));
        SeeRow(cut, name);
        await Filter(Choose("وضعیت غرفه مجازی", "true"));
        NoRow(cut, name);
        await Filter(Choose("وضعیت غرفه مجازی", "وضعیت غرفه مجازی"));
        SeeRow(cut, name);
        // An owner name with an extra letter matches nobody, while the exact owner name finds the
        // booth again.
        await Filter(OwnerName(owner + "z"));
        NoRow(cut, name);
        await Filter(OwnerName(owner));
        SeeRow(cut, name);
    }

    [Fact]
    public async Task Admin_adds_a_discount_code_finds_it_by_code_and_edits_it()
    {
        using var ctx = await AdminAsync();
        var code = AppTestContext.Unique("CODE");

        var add = ctx.Render<Admin.DiscountCode.AddEdit>();
        // Sets the category and turns on the booth type requirement before the text fields are
        // filled, so that the saved record carries MustHaveBoothTypeId 1.
        await add.InvokeAsync(() => add.Find("select[name='request.MustHaveCategory']").Change("BOOTH"));
        await add.InvokeAsync(() => add.Find("select[name='request.MustHaveBoothTypeIdNotNull']").Change("1"));
        // On the add form, text input 0 is the name, 2 the code, 3 the percent and 4 the total
        // capacity; the final assertion reads these back as 15 and 5.
        await SaveAsync(ctx, add, "/discountCodes/", (0, "code " + code), (2, code), (3, "15"), (4, "5"));
        var list = ctx.Render<Admin.DiscountCode.Index>();
        list.WaitForAssertion(() => Assert.NotEmpty(list.FindAll("tbody tr")), Wait);
        // This list is searched through its code field, and exactly one row must come back for the
        // unique code.
        await list.InvokeAsync(() => list.Find("input[placeholder='کد تخفیف']").Change(code));
        await Click(list, () => list.Find(".list-search button"));
        list.WaitForAssertion(() => Assert.Single(list.FindAll("tbody tr")), Wait);
        var cells = list.FindAll("tbody tr td").Select(td => td.TextContent).ToList();
        // Cell 0 holds the id, which the edit page is opened with next; cells 1 to 3 must be the
        // name, code and percent just saved.
        Assert.Equal(("code " + code, code, "15"), (cells[1], cells[2], cells[3]));

        var edit = ctx.Render<Admin.DiscountCode.AddEdit>(p => p.Add(x => x.Id, int.Parse(cells[0])));
        SeeValue(edit, 0, "code " + code);
        Assert.Equal(1, (await ctx.Get<IDiscountCodeManager>().GetByIdAsync(int.Parse(cells[0]))).Data.MustHaveBoothTypeId);
        // Switching the booth type requirement off must clear MustHaveBoothTypeId to null on save.
        await edit.InvokeAsync(() => edit.Find("select[name='request.MustHaveBoothTypeIdNotNull']").Change("0"));
        // On the edit form, text input 2 is the one that ends up as Percent, as the assertion
        // below shows going from 15 to 30.
        await SaveAsync(ctx, edit, "/discountCodes/", (2, "30"));
        var saved = (await ctx.Get<IDiscountCodeManager>().GetByIdAsync(int.Parse(cells[0]))).Data;
        // Fields that were not edited (name, code, capacity and category) must come back
        // unchanged.
        Assert.Equal(("code " + code, code, 30, 5m, "BOOTH", (int?)null), (saved.Name_Fa, saved.Code, saved.Percent, saved.TotalCapacity, saved.MustHaveCategory, saved.MustHaveBoothTypeId));
    }

    [Fact]
    public async Task A_save_the_backend_refuses_shows_its_message_and_stays_on_the_form()
    {
        using var ctx = await AdminAsync();
        var code = AppTestContext.Unique("CODE");
        // Seeding the same code first makes the page's later save a duplicate.
        await ctx.Get<IDiscountCodeManager>().AddAsync(new DiscountCodeRequest { Name_Fa = code, Code = code, Percent = 10 });
        var events = ctx.Get<IEventManager>();
        var eventId = int.Parse((await events.AddAsync(new EventRequest { Title_Fa = AppTestContext.Unique("event") })).Data);
        // The event is deleted right after creation, so editing it later refers to an id that no
        // longer exists.
        await events.DeleteAsync(eventId);

        var discount = ctx.Render<Admin.DiscountCode.AddEdit>();
        await discount.InvokeAsync(() => TextInputs(discount)[2].Change(code));
        await discount.InvokeAsync(() => TextInputs(discount)[3].Change("20"));
        await discount.InvokeAsync(() => discount.Find("form").Submit());
        // The page must show the backend's message in its danger alert instead of navigating.
        discount.WaitForAssertion(() => Assert.Equal("این کد تخفیف قبلا ثبت شده است", discount.Find(".alert-danger").TextContent), Wait);

        var gone = ctx.Render<Admin.Event.AddEdit>(p => p.Add(x => x.Id, eventId));
        // The form gets the same two uploads as a new event, so the submit differs from a good
        // save only in using the deleted id.
        AppTestContext.Upload(gone);
        AppTestContext.Upload(gone, 1);
        await gone.InvokeAsync(() => gone.Find("form").Submit());
        gone.WaitForAssertion(() => Assert.Equal("یافت نشد", gone.Find(".alert-danger").TextContent), Wait);
        // Neither refused save may have moved the address to its list page.
        Assert.DoesNotContain("events", ctx.Get<NavigationManager>().Uri);
        Assert.DoesNotContain("discountCodes", ctx.Get<NavigationManager>().Uri);
    }

    [Fact]
    public async Task Admin_adds_an_event_sees_it_in_the_list_and_edits_it()
    {
        using var ctx = await AdminAsync();
        var title = AppTestContext.Unique("event");

        var add = ctx.Render<Admin.Event.AddEdit>();
        AppTestContext.Upload(add);
        AppTestContext.Upload(add, 1);
        // Text input 0 is the title and input 2 the description; both files are uploaded first, as
        // in the refused-save test.
        await SaveAsync(ctx, add, "/events/", (0, title), (2, "about " + title));
        await SearchAsync(ctx.Render<Admin.Event.Index>(), title);

        // The edit page is opened with the id found through the backend search for the title.
        var id = (await ctx.Get<IEventManager>().GetAllAsync(1, 10, title)).Data.Items.Single().Id;
        var edit = ctx.Render<Admin.Event.AddEdit>(p => p.Add(x => x.Id, id));
        SeeValue(edit, 0, title);
        await SaveAsync(ctx, edit, "/events/", (0, title + "x"));
        var saved = (await ctx.Get<IEventManager>().GetByIdAsync(id)).Data;
        // Only the title was edited, so the description from the add step must be kept.
        Assert.Equal((title + "x", "about " + title), (saved.Title_Fa, saved.Description_Fa));
    }

    [Fact]
    public async Task Admin_adds_an_executive_sees_it_in_the_list_and_edits_it()
    {
        using var ctx = await AdminAsync();
        var name = AppTestContext.Unique("executive");

        var add = ctx.Render<Admin.Executive.AddEdit>();
        AppTestContext.Upload(add);
        await SaveAsync(ctx, add, "/executives/", (0, name), (1, name), (2, "www.example.com"));
        var list = ctx.Render<Admin.Executive.Index>();
        // Executives are listed without search, so the new row is looked for on the last page.
        await ShowLastPageAsync(list);
        SeeRow(list, name);

        // The first cell of the row holds the record's id.
        var id = int.Parse(list.FindAll("tbody tr").First(r => r.TextContent.Contains(name)).QuerySelector("td")!.TextContent);
        // The router keeps the create page's instance when the address moves to the edit route.
        var edit = ctx.Render<Admin.Executive.AddEdit>();
        // Setting Id on an already rendered instance mimics that route change, so the page must
        // load the record when the parameter arrives.
        edit.Render(p => p.Add(x => x.Id, id));
        SeeValue(edit, 0, name);
        await SaveAsync(ctx, edit, "/executives/", (0, name + "x"));
        var saved = (await ctx.Get<IExecutiveManager>().GetByIdAsync(id)).Data;
        // The web address from the add step must survive a save that changes only the name.
        Assert.Equal((name + "x", "www.example.com"), (saved.Name_Fa, saved.WebAddress));
    }

    [Fact]
    public async Task Admin_adds_a_location_sees_it_in_the_list_and_edits_it()
    {
        using var ctx = await AdminAsync();
        var name = AppTestContext.Unique("location");

        var add = ctx.Render<Admin.Location.AddEdit>();
        AppTestContext.Upload(add);
        await SaveAsync(ctx, add, "/locations/", (0, name), (1, name));
        var list = ctx.Render<Admin.Location.Index>();
        await ShowLastPageAsync(list);
        SeeRow(list, name);

        var id = int.Parse(list.FindAll("tbody tr").First(r => r.TextContent.Contains(name)).QuerySelector("td")!.TextContent);
        var edit = ctx.Render<Admin.Location.AddEdit>(p => p.Add(x => x.Id, id));
        SeeValue(edit, 0, name);
        // Only input 1 is edited; the assertions check that the name in input 0 is kept and that
        // the uploaded image was stored under "/uploads/".
        await SaveAsync(ctx, edit, "/locations/", (1, "Hall " + name));
        var saved = (await ctx.Get<ILocationManager>().GetByIdAsync(id)).Data;
        Assert.Equal((name, "Hall " + name), (saved.Name_Fa, saved.Name_En));
        Assert.StartsWith("/uploads/", saved.Image);
    }

    [Fact]
    public async Task Admin_adds_a_form_input_sees_it_in_the_list_and_edits_it()
    {
        using var ctx = await AdminAsync();
        var name = AppTestContext.Unique("input");

        var add = ctx.Render<Admin.FormInput.AddEdit>();
        // The second select is set to "3" and the third to "true"; they come back as TypeId 3 and
        // Required true.
        await add.InvokeAsync(() => add.FindAll("select")[1].Change("3"));
        await add.InvokeAsync(() => add.FindAll("select")[2].Change("true"));
        await SaveAsync(ctx, add, "/forminputs/", (0, name));
        await SearchAsync(ctx.Render<Admin.FormInput.Index>(), name);

        var id = (await ctx.Get<IFormManager>().GetFormInputsAsync(1, 10, name)).Data.Items.Single().Id;
        var edit = ctx.Render<Admin.FormInput.AddEdit>(p => p.Add(x => x.Id, id));
        SeeValue(edit, 0, name);
        // Input 1 is the English name, set only on edit, while the Persian name from the add step
        // must be kept.
        await SaveAsync(ctx, edit, "/forminputs/", (1, "En " + name));
        var saved = (await ctx.Get<IFormManager>().GetFormInputByIdAsync(id)).Data;
        Assert.Equal((name, "En " + name, 3, true), (saved.Name_Fa, saved.Name_En, saved.TypeId, saved.Required));
    }

    [Fact]
    public async Task Admin_deletes_a_faq_found_by_its_question()
    {
        using var ctx = await AdminAsync();
        var question = AppTestContext.Unique("question");
        await ctx.Get<IFaqManager>().AddAsync(new FaqRequest { Question_Fa = question, Answer_Fa = "answer" });

        var cut = ctx.Render<Admin.Faq.Index>();
        await SearchAsync(cut, question);
        await DeleteAsync(cut, question);

        NoRow(cut, question);
        // The backend search by question must no longer find the entry.
        Assert.Empty((await ctx.Get<IFaqManager>().GetAllAsync(1, 10, question)).Data.Items);
    }

    [Fact]
    public async Task Admin_deletes_a_form_from_the_forms_list()
    {
        using var ctx = await AdminAsync();
        var name = AppTestContext.Unique("form");
        var id = int.Parse((await ctx.Get<IFormManager>().AddFormAsync(new FormRequest { Name_Fa = name })).Data);

        var cut = ctx.Render<Admin.Form.Index>();
        // Forms are listed without search, so the new form is expected on the last page.
        await ShowLastPageAsync(cut);
        await DeleteAsync(cut, name);

        NoRow(cut, name);
        // After a delete, fetching by id must report status 404.
        Assert.Equal(404, (await ctx.Get<IFormManager>().GetFormByIdAsync(id)).Status);
    }

    [Fact]
    public async Task Admin_sees_the_entries_sent_to_a_form()
    {
        using var ctx = await AdminAsync();
        var name = AppTestContext.Unique("form");
        var forms = ctx.Get<IFormManager>();
        var formId = int.Parse((await forms.AddFormAsync(new FormRequest { Name_Fa = name })).Data);
        // An empty list of inputs is sent as the admin, so the form gets one entry from the
        // admin's account.
        Assert.True((await forms.RegisterFormByIdAsync(new List<DynamicFormInputRequest>(), formId)).Succeeded);

        var cut = ctx.Render<Admin.SubmitForm.Index>(p => p.Add(x => x.FormId, formId));

        See(cut, name);
        // The row is matched by the admin's mobile without its leading '+', and it must be the
        // only row for this new form.
        SeeRow(cut, AppTestContext.AdminMobile.TrimStart('+'));
        Assert.Single(cut.FindAll("tbody tr"));
    }

    [Fact]
    public async Task Admin_exports_users_booths_and_form_entries_as_csv_files()
    {
        using var ctx = await AdminAsync();
        var formId = int.Parse((await ctx.Get<IFormManager>().AddFormAsync(new FormRequest { Name_Fa = AppTestContext.Unique("form") })).Data);
        async Task<(string File, string Csv)> Export<T>(IRenderedComponent<T> cut) where T : IComponent
        {
            // Counting earlier download calls lets each export prove that its own click made
            // exactly one new call.
            var before = ctx.JSInterop.Invocations.Count(i => i.Identifier == "DownloadFromByteArray");
            await Click(cut, () => cut.Find("button.btn-warning"));
            cut.WaitForAssertion(() => Assert.Equal(before + 1, ctx.JSInterop.Invocations.Count(i => i.Identifier == "DownloadFromByteArray")), Wait);
            var args = ctx.JSInterop.Invocations.Last(i => i.Identifier == "DownloadFromByteArray").Arguments;
            // The first argument holds the file's bytes and the second its name; the bytes are
            // decoded as UTF-8.
            return ((string)args[1]!, System.Text.Encoding.UTF8.GetString((byte[])args[0]!));
        }

        var users = await Export(ctx.Render<Admin.Users.Index>());
        var booths = await Export(ctx.Render<Admin.Booth.Index>());
        var entries = await Export(ctx.Render<Admin.SubmitForm.Index>(p => p.Add(x => x.FormId, formId)));

        Assert.Equal("Users.csv", users.File);
        Assert.Contains(AppTestContext.AdminMobile.TrimStart('+'), users.Csv);
        Assert.Equal("Booths.csv", booths.File);
        // A leading byte order mark and quote characters are removed before the header is
        // compared, so the check holds whether or not the header fields are quoted.
        Assert.StartsWith("Id,Name_Fa", booths.Csv.TrimStart('\uFEFF').Replace("\"", ""));
        // The form entries export is expected under the same file name as the users export.
        Assert.Equal("Users.csv", entries.File);
        Assert.StartsWith("Id,UserName,FullName,CreateDate", entries.Csv.TrimStart('\uFEFF').Replace("\"", ""));
    }

    [Fact]
    public async Task Admin_deletes_an_inotex_entry_found_by_name()
    {
        using var ctx = await AdminAsync();
        var name = AppTestContext.Unique("inotex");
        await ctx.Get<IInotexManager>().AddAsync(new InotexRequest { Name_Fa = name });

        var cut = ctx.Render<Admin.Inotex.Index>();
        await SearchAsync(cut, name);
        await DeleteAsync(cut, name);

        NoRow(cut, name);
        // After the delete, the backend search by name must come back empty.
        Assert.Empty((await ctx.Get<IInotexManager>().GetAllAsync(1, 10, name)).Data.Items);
    }

    [Fact]
    public async Task Admin_deletes_a_job_position_from_the_list()
    {
        using var ctx = await AdminAsync();
        var title = AppTestContext.Unique("job");
        var id = int.Parse((await ctx.Get<IJobPositionManager>().AddAsync(new JobPositionRequest { Title_Fa = title })).Data);

        var cut = ctx.Render<Admin.JobPosition.Index>();
        // Job positions are also listed without search, so the last page is shown before deleting.
        await ShowLastPageAsync(cut);
        await DeleteAsync(cut, title);

        NoRow(cut, title);
        Assert.Equal(404, (await ctx.Get<IJobPositionManager>().GetByIdAsync(id)).Status);
    }

    [Fact]
    public async Task Admin_deletes_an_online_meeting_from_the_list()
    {
        using var ctx = await AdminAsync();
        var name = AppTestContext.Unique("meeting");
        // The meeting gets a start time one day ahead, a duration string and no participants.
        var id = int.Parse((await ctx.Get<IMeetingManager>().AddEditAsync(new MeetingRequest { Name = name, Duration = "30", StartDate = DateTime.Now.AddDays(1), Participants = new() })).Data);

        var cut = ctx.Render<Admin.Meeting.Index>();
        // The meetings list is paged without search, so the new meeting is looked for on the last
        // page.
        await ShowLastPageAsync(cut);
        await DeleteAsync(cut, name);

        NoRow(cut, name);
        Assert.Equal(404, (await ctx.Get<IMeetingManager>().GetByIdAsync(id)).Status);
    }

    [Fact]
    public async Task Admin_deletes_a_room_of_a_meeting_hall()
    {
        using var ctx = await AdminAsync();
        var hallId = int.Parse((await ctx.Get<IMeetingHallManager>().AddAsync(new MeetingHallRequest { Name_Fa = AppTestContext.Unique("hall") })).Data);
        var rooms = ctx.Get<IMeetingHallRoomManager>();
        // Two rooms in the same hall show that the delete removes only the chosen row.
        var (room, other) = (AppTestContext.Unique("room"), AppTestContext.Unique("room"));
        await rooms.AddAsync(new MeetingHallRoomRequest { Name_Fa = room }, hallId);
        await rooms.AddAsync(new MeetingHallRoomRequest { Name_Fa = other }, hallId);

        var cut = ctx.Render<Admin.MeetingHallRoom.Index>(p => p.Add(x => x.HallId, hallId));
        await DeleteAsync(cut, room);

        NoRow(cut, room);
        SeeRow(cut, other);
        // The hall's remaining rooms must be exactly the other one, so the backend agrees with the
        // page.
        Assert.Equal(new[] { other }, (await rooms.GetAllAsync(1, 10, hallId)).Data.Items.Select(r => r.Name_Fa));
    }
}

using Bunit;
using UsersPage = Presentation.Client.Pages.Admin.Users.Index;
using FaqPage = Presentation.Client.Pages.Admin.Faq.Index;

namespace Presentation.Client.Tests.Jobs;

public class PilotTests
{
    [Fact]
    public async Task Admin_sees_the_users_list()
    {
        using var ctx = new AppTestContext();
        await ctx.SignInAsAdminAsync();
        var cut = ctx.Render<UsersPage>();
        cut.WaitForAssertion(() => Assert.Contains("989000000000", cut.Markup), TimeSpan.FromSeconds(10));
    }
}

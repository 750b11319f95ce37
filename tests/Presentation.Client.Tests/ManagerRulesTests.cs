/*
 * Checks how client managers build requests and read responses, with no server involved. Each test
 * gives a manager an HttpClient over a RecordingHandler that returns a set status and body and
 * keeps every request. The test then checks the recorded URIs or the result the manager returns.
 */
using System.Globalization;
using System.Net;
using Microsoft.Extensions.Localization;
using Microsoft.Extensions.Logging.Abstractions;
using Microsoft.Extensions.Options;
using Presentation.Client.Infrastructure.Managers.Booth;
using Presentation.Client.Infrastructure.Managers.Form;
using Shared.Requests.Exhibition.Booth;
using Shared.Requests.Exhibition.Ticket;
using Shared.Resources;

namespace Presentation.Client.Tests;

public class ManagerRulesTests
{
    /// <summary>
    /// Builds a real localizer over the resource manager factory with default options and no
    /// logging.
    /// </summary>
    private static IStringLocalizer<CMSResource> Localizer()
        => new StringLocalizer<CMSResource>(new ResourceManagerStringLocalizerFactory(Options.Create(new LocalizationOptions()), NullLoggerFactory.Instance));

    [Fact]
    public async Task Admin_booth_search_sends_the_virtual_and_state_filters_only_when_set()
    {
        var handler = new RecordingHandler(body: "{\"items\":[],\"pageNumber\":1,\"pageSize\":10,\"totalCount\":0}");
        var manager = new BoothManager(new HttpClient(handler), Localizer());

        // The first search leaves the virtual and state filters unset; the second sets both.
        await manager.GetAllBoothAsync(new GetAllBoothsRequest(), 1, 10, null, null, null);
        await manager.GetAllBoothAsync(new GetAllBoothsRequest { ContainVirtual = true, States = 3 }, 1, 10, null, null, null);

        Assert.DoesNotContain("containVirtual", handler.Requests[0].RequestUri.Query);
        Assert.DoesNotContain("states", handler.Requests[0].RequestUri.Query);
        // Set filters are appended at the end of the query, the bool written as True.
        Assert.EndsWith("&containVirtual=True&states=3", handler.Requests[1].RequestUri.Query);
    }

    [Fact]
    public async Task Buying_tickets_goes_to_the_route_of_the_display_language()
    {
        // The current UI culture is saved here and restored in finally, so the cultures set below
        // do not leak into other tests.
        var before = CultureInfo.CurrentUICulture;
        try
        {
            var handler = new RecordingHandler(body: "{\"id\":7}");
            var manager = new TicketManager(new HttpClient(handler), Localizer());

            CultureInfo.CurrentUICulture = new CultureInfo("fa-IR");
            // Under fa-IR the request goes to the fa route, and under en-US to the en route.
            var invoice = await manager.BuyTicketsAsync(new BuyTicketsRequest());
            CultureInfo.CurrentUICulture = new CultureInfo("en-US");
            await manager.BuyTicketsAsync(new BuyTicketsRequest());

            // The recorded body {"id":7} is read back as the invoice's Data.Id.
            Assert.Equal(7, invoice.Data.Id);
            Assert.Equal("/v1/fa/Ticket/Buy", handler.Requests[0].RequestUri.AbsolutePath);
            Assert.Equal("/v1/en/Ticket/Buy", handler.Requests[1].RequestUri.AbsolutePath);
        }
        finally
        {
            CultureInfo.CurrentUICulture = before;
        }
    }

    [Fact]
    public async Task A_refused_call_carries_the_servers_message_and_status()
    {
        // The handler answers 404 with a body holding a title and status.
        var handler = new RecordingHandler(HttpStatusCode.NotFound, "{\"title\":\"No booth\",\"status\":404}");
        var manager = new BoothManager(new HttpClient(handler), Localizer());

        var result = await manager.GetBoothAsync();

        // A refused call yields a failed result carrying the body's status and title.
        Assert.False(result.Succeeded);
        Assert.Equal(404, result.Status);
        Assert.Equal("No booth", result.Title);
    }
}

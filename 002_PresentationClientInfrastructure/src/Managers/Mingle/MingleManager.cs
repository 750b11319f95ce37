/*
 * Client-side wrapper that fetches the mingle status from the server. It sends one GET request
 * through the injected HttpClient and uses the To extension to turn the HTTP response into an
 * IResult<MingleResponse>.
 */
using Microsoft.Extensions.Localization;
using Presentation.Client.Infrastructure;
using Presentation.Client.Infrastructure.Extensions;
using Presentation.Client.Infrastructure.Routes;
using Shared.Resources;
using Shared.Responses.Exhibition.Payment;
using Shared.Responses.Mingle;
using Shared.Wrapper;
using System.Net.Http;
using System.Net.Http.Json;
using System.Threading.Tasks;

namespace Presentation.Client.Infrastructure.Managers.Mingle;

public class MingleManager : IMingleManager, IManager
{
    private readonly HttpClient _httpClient;
    #region snippet_injectStringLocalizer
    private IStringLocalizer<CMSResource> _localizer;
    #endregion

    public MingleManager(HttpClient httpClient, IStringLocalizer<CMSResource> localizer)
    {
        _httpClient = httpClient;
        _localizer = localizer;
    }

    public async Task<IResult<MingleResponse>> GetStatusAsync()
    {
        // The request carries no body or query parameters of its own.
        var result = await _httpClient.GetAsync(MingleEndpoint.GetStatus);
        return await result.To<MingleResponse>();
    }
}

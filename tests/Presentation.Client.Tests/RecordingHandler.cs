/*
 * Used as the transport under an HttpClient in tests. It records every outgoing request in
 * Requests and answers each one with the same status and body. The default body "null" is JSON
 * null, so reading it as JSON gives a default value.
 */
using System.Net;

namespace Presentation.Client.Tests;

/// <summary>Answers every request with one fixed reply and keeps the requests it saw.</summary>
public class RecordingHandler : HttpMessageHandler
{
    private readonly HttpStatusCode _status;
    private readonly string _body;

    public RecordingHandler(HttpStatusCode status = HttpStatusCode.OK, string body = "null")
    {
        _status = status;
        _body = body;
    }

    public List<HttpRequestMessage> Requests { get; } = new();

    protected override Task<HttpResponseMessage> SendAsync(HttpRequestMessage request, CancellationToken cancellationToken)
    {
        Requests.Add(request);
        return Task.FromResult(new HttpResponseMessage(_status) { Content = new StringContent(_body) });
    }
}

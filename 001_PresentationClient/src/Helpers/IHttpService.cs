/*
 * Declares the client's HTTP helper: post, put, get and delete calls by URL, each returning an
 * HttpResponseWrapper around an untyped or typed response.
 */
using System.Threading.Tasks;

namespace Presentation.Client.Helpers
{
    public interface IHttpService
    {
        Task<HttpResponseWrapper<object>> Post<T>(string url, T data);
        Task<HttpResponseWrapper<object>> Put<T>(string url, T data);
        Task<HttpResponseWrapper<TResponse>> Post<T, TResponse>(string url, T data);
        Task<HttpResponseWrapper<T>> Get<T>(string url);
        Task<HttpResponseWrapper<T>> Delete<T>(string url);
    }
}

/*
 * Gives the client access to the mentor field API with the same structure as the other managers. A
 * route from MentorFieldEndpoint is sent through the injected HttpClient, and the reply becomes an
 * IResult through To<T> for reads or ToResult<string> for writes. Editing uses HTTP PATCH instead
 * of the PUT used by the other managers' edits. No state beyond the client is kept.
 */
using Presentation.Client.Infrastructure.Extensions;
using Presentation.Client.Infrastructure.Routes;
using Shared.Requests.Exhibition.MentorField;
using Shared.Responses.Exhibition.MentorField;
using Shared.Wrapper;
using System.Net.Http.Json;

namespace Presentation.Client.Infrastructure.Managers.MentorField
{
    public class MentorFieldManager : IMentorFieldManager
    {
        private readonly HttpClient _httpClient;

        public MentorFieldManager(HttpClient httpClient)
        {
            _httpClient = httpClient;
        }

        public async Task<IResult<PaginatedList<MentorFieldResponse>>> GetAllAsync(int page, int size)
        {
            // page and size go unchanged to MentorFieldEndpoint.GetAll.
            var response = await _httpClient.GetAsync(MentorFieldEndpoint.GetAll(page, size));
            return await response.To<PaginatedList<MentorFieldResponse>>();
        }
        public async Task<IResult<MentorFieldResponse>> GetByIdAsync(int Id)
        {
            var response = await _httpClient.GetAsync(MentorFieldEndpoint.GetById + "/" + Id);
            return await response.To<MentorFieldResponse>();
        }

        public async Task<IResult<string>> AddAsync(MentorFieldRequest request)
        {
            var response = await _httpClient.PostAsJsonAsync(MentorFieldEndpoint.Add, request);
            return await response.ToResult<string>();
        }
        public async Task<IResult<string>> EditAsync(MentorFieldRequest request)
        {
            // PATCH has no JSON helper used here, so the body is built with JsonContent.Create;
            // the route must accept PATCH, since a PUT is never sent.
            var response = await _httpClient.PatchAsync(MentorFieldEndpoint.Edit + "/" + request.Id, JsonContent.Create(request));
            return await response.ToResult<string>();
        }
        public async Task<IResult<string>> DeleteAsync(int Id)
        {
            // The id is appended as a path segment; no body is sent with the DELETE.
            var response = await _httpClient.DeleteAsync(MentorFieldEndpoint.Remove + "/" + Id);
            return await response.ToResult<string>();
        }
    }
}

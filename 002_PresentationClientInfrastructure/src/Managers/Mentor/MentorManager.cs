/*
 * Gives the client access to mentors and to visitors' mentorship registrations. Mentor CRUD
 * follows the usual pattern of an endpoint route, one HttpClient request and conversion into an
 * IResult. Registration adds two more routes. A POST returns an int result rather than a string.
 * Registrations can be listed in pages or looked up by a user id and mentor id pair, since a
 * registration is not addressed here by a single id.
 */
using Presentation.Client.Infrastructure.Extensions;
using Presentation.Client.Infrastructure.Routes;
using Shared.Requests.Exhibition.Mentor;
using Shared.Responses.Exhibition.Mentor;
using Shared.Wrapper;
using System.Net.Http.Json;

namespace Presentation.Client.Infrastructure.Managers.Mentor
{
    public class MentorManager : IMentorManager
    {
        private readonly HttpClient _httpClient;

        public MentorManager(HttpClient httpClient)
        {
            _httpClient = httpClient;
        }

        public async Task<IResult<PaginatedList<MentorResponse>>> GetAllAsync(int page, int size)
        {
            var response = await _httpClient.GetAsync(MentorEndpoint.GetAll(page, size));
            return await response.To<PaginatedList<MentorResponse>>();
        }
        public async Task<IResult<MentorResponse>> GetByIdAsync(int Id)
        {
            var response = await _httpClient.GetAsync(MentorEndpoint.GetById + "/" + Id);
            return await response.To<MentorResponse>();
        }

        public async Task<IResult<string>> AddAsync(MentorRequest request)
        {
            var response = await _httpClient.PostAsJsonAsync(MentorEndpoint.Add, request);
            return await response.ToResult<string>();
        }
        public async Task<IResult<int>> RegisterAsync(VisitorMentorShipRegisterRequest request)
        {
            var response = await _httpClient.PostAsJsonAsync(MentorEndpoint.Register, request);
            // Unlike the other writes, the reply is read through To<int>, so the caller receives a
            // numeric payload instead of a string message.
            return await response.To<int>();
        }

        public async Task<IResult<string>> EditAsync(MentorRequest request)
        {
            var response = await _httpClient.PutAsJsonAsync(MentorEndpoint.Edit + "/" + request.Id, request);
            return await response.ToResult<string>();
        }
        public async Task<IResult<string>> DeleteAsync(int Id)
        {
            var response = await _httpClient.DeleteAsync(MentorEndpoint.Remove + "/" + Id);
            return await response.ToResult<string>();
        }

        public async Task<IResult<PaginatedList<RegisterMentorResponse>>> GetAllMentorRegistersAsync(int page, int size)
        {
            // Paged like GetAllAsync, but it lists registrations, each as a
            // RegisterMentorResponse, not mentors.
            var response = await _httpClient.GetAsync(MentorEndpoint.GetAllMentorRegisters(page, size));
            return await response.To<PaginatedList<RegisterMentorResponse>>();
        }

        public async Task<IResult<RegisterMentorResponse>> GetMentorRegisterByIdAsync(int userId, int mentorId)
        {
            // Both ids are ints and need no escaping; userId 5 and mentorId 2 give
            // GetMentorRegisterById followed by "/?UserId=5&MentorId=2".
            var response = await _httpClient.GetAsync(MentorEndpoint.GetMentorRegisterById + $"/?UserId={userId}&MentorId={mentorId}");
            return await response.To<RegisterMentorResponse>();
        }
    }
}

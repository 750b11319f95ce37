/*
 * Sends FAQ list, lookup, create, update and delete requests to the routes built by FaqEndpoint,
 * using one injected HttpClient. Each response goes to the To or ToResult extension, and that
 * wrapped result is returned as is. No try/catch is present, so transport exceptions from
 * HttpClient reach the caller.
 */
using System.Net.Http;
using System.Net.Http.Json;
using System.Threading.Tasks;
using Presentation.Client.Infrastructure.Extensions;
using Presentation.Client.Infrastructure.Routes;
using Shared.Requests.Exhibition.Faq;
using Shared.Responses.Exhibition.Faq;
using Shared.Wrapper;

namespace Presentation.Client.Infrastructure.Managers.Faq
{
    public class FaqManager : IFaqManager, IManager
    {
        private readonly HttpClient _httpClient;

        public FaqManager(HttpClient httpClient)
        {
            _httpClient = httpClient;
        }

        public async Task<IResult<PaginatedList<FaqResponse>>> GetAllAsync(int page, int size, string name)
        {
            // page, size and name go to FaqEndpoint.GetAll unchanged, and it decides how they
            // appear in the query; nothing is checked here.
            var response = await _httpClient.GetAsync(FaqEndpoint.GetAll(page, size, name));
            var result = await response.To<PaginatedList<FaqResponse>>();
            return result;
        }

        public async Task<IResult<FaqResponse>> GetByIdAsync(int Id)
        {
            var response = await _httpClient.GetAsync(FaqEndpoint.GetById + "/" + Id);
            var result = await response.To<FaqResponse>();
            return result;
        }

        public async Task<IResult<string>> AddAsync(FaqRequest request)
        {
            var response = await _httpClient.PostAsJsonAsync(FaqEndpoint.Add, request);
            return await response.ToResult<string>();
        }

        public async Task<IResult<string>> EditAsync(FaqRequest request)
        {
            // request.Id is used in the path and the whole request goes as the JSON body, so an Id
            // left at 0 targets the Edit route followed by /0.
            var response = await _httpClient.PutAsJsonAsync(FaqEndpoint.Edit + "/" + request.Id, request);
            return await response.ToResult<string>();
        }

        public async Task<IResult<string>> DeleteAsync(int Id)
        {
            var response = await _httpClient.DeleteAsync(FaqEndpoint.Remove + "/" + Id);
            return await response.ToResult<string>();
        }
    }
}

/*
 * Wraps the booth-related HTTP API for the client. Each method builds a URL from a
 * Routes.BoothEndpoints or Routes.CommonEndpoints constant, adding query-string values where
 * needed, and sends it through the single injected HttpClient. Reads go out as GET with their
 * parameters in the query string. Approvals, rejections and updates go out as PUT, and
 * registration as POST, each with a JSON body. Responses are turned into typed results by the
 * ToResult or ToPaginatedResult extensions, except in ExportToExcelAsync, which returns raw bytes.
 * The class holds no state besides the client, so its methods can be called in any order.
 */
using Shared.Requests.Exhibition.Booth;
using Shared.Responses.Exhibition.Booth;
using Shared.Wrapper;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Json;
using System.Threading.Tasks;
using Shared.Constants.Application;
using System.Net.Http.Headers;
using Shared.Requests.Exhibition.Common;
using Shared.Responses.Exhibition.Common;

namespace Presentation.Client.Infrastructure.Managers.Booth
{
	public class BoothManager : IBoothManager
	{
		/// <summary>
		/// Shared by every call; nothing in this class sets headers or a base address on it.
		/// </summary>
		private readonly HttpClient _httpClient;

		public BoothManager(HttpClient httpClient)
		{
			_httpClient = httpClient;
		}

		public async Task<PaginatedResult<BoothResponse>> GetBoothsAsync(string? searhText, int pageNumber, int pageSize, BoothRequestParameter requestStringParameters)
		{
			// Each list filter becomes one comma-joined parameter, and an empty list drops the
			// parameter entirely. For example, Fields {3, 7} gives "&fields=3,7", while an empty
			// Fields gives "".
			var fieldsStr = (requestStringParameters.Fields.Any()) ? "&fields=" + string.Join(",", requestStringParameters.Fields) : "";
			var subFieldsStr = (requestStringParameters.SubFields.Any()) ? "&subFields=" + string.Join(",", requestStringParameters.SubFields) : "";
			var interestsStr = (requestStringParameters.Interests.Any()) ? "&interests=" + string.Join(",", requestStringParameters.Interests) : "";
			var reserveNumbersStr = (requestStringParameters.ReserveNumbers.Any()) ? "&reserveNumbers=" + string.Join(",", requestStringParameters.ReserveNumbers) : "";
			// pageNumber, pageSize and searchText are always sent, and a null searhText
			// interpolates as nothing, giving "searchText=". The filter fragments then follow in
			// the order fields, subFields, interests, reserveNumbers, each already carrying its
			// leading &.
			var response = await _httpClient.GetAsync(Routes.BoothEndpoints.GetAll + $"?pageNumber={pageNumber}&pageSize={pageSize}&searchText={searhText}{fieldsStr}{subFieldsStr}{interestsStr}{reserveNumbersStr}");
			// This is the paged list endpoint, so it uses ToPaginatedResult rather than ToResult.
			return await response.ToPaginatedResult<BoothResponse>();
		}

		public async Task<IResult<List<BoothResponse>>> GetBoothsWithoutJuryAsync()
		{
			var response = await _httpClient.GetAsync(Routes.BoothEndpoints.GetWithoutJury);
			return await response.ToResult<List<BoothResponse>>();
		}

		public async Task<IResult<string>> ApproveBoothAsync(int boothId)
		{
			// The id is the whole JSON body, a bare number such as 42, not a query value.
			// ApproveBoothFieldsAsync and RejectBoothAsync send their ids the same way to their
			// own routes.
			var response = await _httpClient.PutAsJsonAsync(Routes.BoothEndpoints.Approve, boothId);
			return await response.ToResult<string>();
		}

		public async Task<IResult<string>> ApproveBoothFieldsAsync(int boothId)
		{
			var response = await _httpClient.PutAsJsonAsync(Routes.BoothEndpoints.ApproveFields, boothId);
			return await response.ToResult<string>();
		}

		public async Task<IResult<string>> ApproveBoothContractAsync(int boothId, DateTime? contractDate, string contractDescription, DateTime? approvedDate, string preframptionRightNum, decimal amount)
		{
			// All contract values travel as one anonymous JSON object. PutAsJsonAsync's default
			// web serializer options camel-case the names, so ApprovedDate goes out as
			// approvedDate like the rest, and null dates become JSON null.
			var response = await _httpClient.PutAsJsonAsync(Routes.BoothEndpoints.ApproveContract, new { boothId = boothId, contractDate = contractDate, contractDescription = contractDescription, ApprovedDate = approvedDate, preframptionRightNum = preframptionRightNum, amount = amount });
			return await response.ToResult<string>();
		}

		public async Task<IResult<string>> RejectBoothAsync(int boothId)
		{
			var response = await _httpClient.PutAsJsonAsync(Routes.BoothEndpoints.Reject, boothId);
			return await response.ToResult<string>();
		}

		public async Task<IResult<string>> ApproveBoothByAcceptionAdminAsync(ApproveBoothRequest request)
		{
			// Unlike the id-only approvals, this sends a full ApproveBoothRequest as the body.
			var response = await _httpClient.PutAsJsonAsync(Routes.BoothEndpoints.ApproveByAcceptionAdmin, request);
			return await response.ToResult<string>();
		}

		/// <summary>
		/// Sends no booth id to the Get route; the overload below calls the same route with a
		/// boothId query value.
		/// </summary>
		public async Task<IResult<BoothResponse>> GetBoothAsync()
		{
			var response = await _httpClient.GetAsync(Routes.BoothEndpoints.Get);
			return await response.ToResult<BoothResponse>();
		}

		public async Task<IResult<BoothResponse>> GetBoothAsync(int id)
		{
			var response = await _httpClient.GetAsync(Routes.BoothEndpoints.Get + $"?boothId={id}");
			return await response.ToResult<BoothResponse>();
		}

		public async Task<IResult<BoothResponse>> GetBoothByIdAsync(int id)
		{
			// Uses the GetById route rather than Get, although the query parameter name, boothId,
			// is the same as in the overload above.
			var response = await _httpClient.GetAsync(Routes.BoothEndpoints.GetById + $"?boothId={id}");
			return await response.ToResult<BoothResponse>();
		}

		public async Task<IResult<string>> RegisterBoothAsync(RegisterBoothRequest request)
		{
			// The only POST here; the request object is serialized as the JSON body.
			var response = await _httpClient.PostAsJsonAsync(Routes.BoothEndpoints.Register, request);
			return await response.ToResult<string>();
		}

		public async Task<IResult<string>> UpdateBoothAsync(UpdateBoothRequest request)
		{
			var response = await _httpClient.PutAsJsonAsync(Routes.BoothEndpoints.Update, request);
			return await response.ToResult<string>();
		}

		public async Task<byte[]> ExportToExcelAsync(string? searchString)
		{
			// Reads the raw body bytes without going through ToResult, so the status code is not
			// examined here. searchString is sent as searchText and is empty when null.
			var response = await _httpClient.GetAsync(Routes.BoothEndpoints.Export+$"?searchText={searchString}");
			return await response.Content.ReadAsByteArrayAsync();
		}

		public async Task<IResult<PaginatedList<BoothTypeResponse>>> GetBoothTypesAsync(int pageNumber, int pageSize)
		{
			// The result comes back as IResult<PaginatedList<...>>, unlike GetBoothsAsync, which
			// yields a PaginatedResult directly.
			var response = await _httpClient.GetAsync(Routes.BoothEndpoints.GetBoothTypes  + $"?pageNumber={pageNumber}&pageSize={pageSize}");
			return await response.ToResult<PaginatedList<BoothTypeResponse>>();
		}
		public async Task<IResult<List<BoothFieldResponse>>> GetFieldsAsync(int boothFieldParentId, int pageNumber, int pageSize)
		{
			// The parent id is sent as fieldParentId. GetSubFieldsAsync sends the same parameter
			// name but to a different route.
			var response = await _httpClient.GetAsync(Routes.BoothEndpoints.GetBoothFields + $"?fieldParentId={boothFieldParentId}&pageNumber={pageNumber}&pageSize={pageSize}");
			return await response.ToResult<List<BoothFieldResponse>>();
		}


		public async Task<IResult<List<BoothFieldResponse>>> GetAllFieldsAsync(int pageNumber, int pageSize)
		{
			// Takes only paging values, with no parent id, so no fieldParentId filter is sent.
			var response = await _httpClient.GetAsync(Routes.BoothEndpoints.GetBoothAllFields + $"?pageNumber={pageNumber}&pageSize={pageSize}");
			return await response.ToResult<List<BoothFieldResponse>>();
		}

		public async Task<IResult<List<BoothFieldResponse>>> GetSubFieldsAsync(int fieldParentId, int pageNumber, int pageSize)
		{
			var response = await _httpClient.GetAsync(Routes.BoothEndpoints.GetBoothSubFields + $"?fieldParentId={fieldParentId}&pageNumber={pageNumber}&pageSize={pageSize}");
			return await response.ToResult<List<BoothFieldResponse>>();
		}

		public async Task<IResult<List<BoothRentOptionResponse>>> GetRentOptionsAsync(int boothTypeId)
		{
			var response = await _httpClient.GetAsync(Routes.BoothEndpoints.GetBoothRentOptions + $"?boothTypeId={boothTypeId}");
			return await response.ToResult<List<BoothRentOptionResponse>>();
		}

		public async Task<IResult<List<BoothCountResponse>>> GetCountsAsync()
		{
			var response = await _httpClient.GetAsync(Routes.BoothEndpoints.GetCounts );
			return await response.ToResult<List<BoothCountResponse>>();
		}

		public async Task<IResult<List<BoothCountResponse>>> GetBoothRentOptionsCountAsync(int boothTypeId)
		{
			// Same boothTypeId query as GetRentOptionsAsync, but it asks the counts route and gets
			// BoothCountResponse items back.
			var response = await _httpClient.GetAsync(Routes.BoothEndpoints.GetBoothRentOptionsCount + $"?boothTypeId={boothTypeId}");
			return await response.ToResult<List<BoothCountResponse>>();
		}

		public async Task<IResult<List<BoothCountResponse>>> GetBoothRentOptionsCountWithReserveAsync(int boothTypeId)
		{
			// Differs from GetBoothRentOptionsCountAsync only in its route; the boothTypeId query
			// is identical.
			var response = await _httpClient.GetAsync(Routes.BoothEndpoints.GetBoothRentOptionsCountWithReserve + $"?boothTypeId={boothTypeId}");
			return await response.ToResult<List<BoothCountResponse>>();
		}
		public async Task<IResult<List<BoothCountResponse>>> GetRentOptionsCountAsync(int boothTypeId)
		{
			var response = await _httpClient.GetAsync(Routes.BoothEndpoints.GetRentOptionsCount + $"?boothTypeId={boothTypeId}");
			return await response.ToResult<List<BoothCountResponse>>();
		}

		public async Task<IResult<decimal>> GetBoothRentFeeAsync(int boothTypeId, short rentOptionId)
		{
			// rentOptionId is a short and is written in the query as plain decimal digits. The fee
			// comes back as a decimal inside the result.
			var response = await _httpClient.GetAsync(Routes.BoothEndpoints.GetBoothRentFee+ $"?boothTypeId={boothTypeId}&rentOptionId={rentOptionId}");
			return await response.ToResult<decimal>();
		}

		public async Task<IResult<decimal>> GetRentOptionVariantFeeAsync(int boothTypeId, short rentOptionVariantId)
		{
			// Same shape as GetBoothRentFeeAsync, but it takes a rent option variant id under the
			// rentOptionVariantId name.
			var response = await _httpClient.GetAsync(Routes.BoothEndpoints.GetRentOptionVariantFee + $"?boothTypeId={boothTypeId}&rentOptionVariantId={rentOptionVariantId}");
			return await response.ToResult<decimal>();
		}

		public async Task<IResult<List<CountryResponse>>> GetCountriesAsync()
		{
			// These lookup lists come from the common endpoints rather than the booth ones and
			// take no parameters; provinces and interests work the same way.
			var response = await _httpClient.GetAsync(Routes.CommonEndpoints.GetAllCountries);
			return await response.ToResult<List<CountryResponse>>();
		}

		public async Task<IResult<List<ProvinceResponse>>> GetProvincesAsync()
		{
			var response = await _httpClient.GetAsync(Routes.CommonEndpoints.GetAllProvinces);
			return await response.ToResult<List<ProvinceResponse>>();
		}

		public async Task<IResult<BoothReportResponse>> GetReportAsync()
		{

			// Fetches a single BoothReportResponse with no parameters, unlike the count methods,
			// which return lists.
			var response = await _httpClient.GetAsync(Routes.BoothEndpoints.GetReport);
			return await response.ToResult<BoothReportResponse>();
		}

		public async Task<IResult<List<BoothCountResponse>>> GetBoothWithReserveCountAsync()
		{
			var response = await _httpClient.GetAsync(Routes.BoothEndpoints.GetWithReserveCount);
			return await response.ToResult<List<BoothCountResponse>>();
		}

		public async Task<IResult<List<InterestResponse>>> GetInterestsAsync()
		{
			var response = await _httpClient.GetAsync(Routes.CommonEndpoints.GetInterests);
			return await response.ToResult<List<InterestResponse>>();
		}
	}
}

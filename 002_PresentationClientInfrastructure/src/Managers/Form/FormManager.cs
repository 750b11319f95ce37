/*
 * Covers forms, their inputs and submissions over HTTP. Admin-style calls page through forms,
 * inputs and submitted entries, and create, edit or delete them. User-facing calls fetch the
 * dynamic form or a form by slug, then post the filled inputs. Each method sends one request
 * through the injected HttpClient to a FormEndpoint route and returns what To or ToResult yields.
 * Submit calls return different shapes: IResult alone, an int, or a typed response.
 */
using System.Collections.Generic;
using System.Net.Http;
using System.Net.Http.Json;
using System.Threading.Tasks;
using Presentation.Client.Infrastructure.Extensions;
using Presentation.Client.Infrastructure.Routes;
using Shared.Requests.Exhibition.Form;
using Shared.Responses.Exhibition.Form;
using Shared.Wrapper;

namespace Presentation.Client.Infrastructure.Managers.Form
{
    public class FormManager : IFormManager, IManager
    {
        private readonly HttpClient _httpClient;

        public FormManager(HttpClient httpClient)
        {
            _httpClient = httpClient;
        }

        /// <summary>
        /// Lists forms in the shape without inputs; the paging values go straight to the route
        /// builder.
        /// </summary>
        public async Task<IResult<PaginatedList<FormWithOutInputsResponse>>> GetFormsAsync( int page, int size)
        {
            var response = await _httpClient.GetAsync(FormEndpoint.GetFormsWithOutInputs(page, size));
            var result = await response.To<PaginatedList<FormWithOutInputsResponse>>();
            return result;
        }

        /// <summary>
        /// formId picks the form whose submissions are paged; the three values go to
        /// FormEndpoint.GetAllSubmitForms in this order.
        /// </summary>
        public async Task<IResult<PaginatedList<GetAllSubmitFormResponse>>> GetAllSubmitForms(int formId,int page, int size)
        {
            var response = await _httpClient.GetAsync(FormEndpoint.GetAllSubmitForms(formId,page, size));
            var result = await response.To<PaginatedList<GetAllSubmitFormResponse>>();
            return result;
        }

        /// <summary>
        /// Both ids go into one route from the builder, so a submission is looked up within its
        /// form.
        /// </summary>
        public async Task<IResult<GetSubmitFormResponse>> GetSubmitForm(int formId, int submitFormId)
        {
            var response = await _httpClient.GetAsync(FormEndpoint.GetSubmitForm(formId, submitFormId));
            var result = await response.To<GetSubmitFormResponse>();
            return result;
        }
        
        /// <summary>
        /// Takes no arguments; the result is a plain List, not a paginated one.
        /// </summary>
        public async Task<IResult<List<GetTicketFormsResponse>>> GetTicketFormsAsync()
        {
            var response = await _httpClient.GetAsync(FormEndpoint.GetTicketForms);
            var result = await response.To<List<GetTicketFormsResponse>>();
            return result;
        }

        public async Task<IResult<FormWithOutInputsResponse>> GetFormByIdAsync(int Id)
        {
            // Uses the same URL as GetFormAndInputsByIdAsync but reads the body as
            // FormWithOutInputsResponse. The choice of method alone sets which shape the caller
            // gets.
            var response = await _httpClient.GetAsync(FormEndpoint.GetFormById + "/" + Id);
            var result = await response.To<FormWithOutInputsResponse>();
            return result;
        }
        public async Task<IResult<FormResponse>> GetFormAndInputsByIdAsync(int Id)
        {
            // Same request as GetFormByIdAsync; only the target type of the JSON differs.
            var response = await _httpClient.GetAsync(FormEndpoint.GetFormById + "/" + Id);
            var result = await response.To<FormResponse>();
            return result;
        }
        
        public async Task<IResult<GetSubmitFormResponse>> GetFormAndInputsBySubmitIdAsync(int Id)
        {
            // The id here is a submission id, not a form id, and the reply is typed as
            // GetSubmitFormResponse.
            var response = await _httpClient.GetAsync(FormEndpoint.GetFormBySubmitId + "/" + Id);
            var result = await response.To<GetSubmitFormResponse>();
            return result;
        }
        public async Task<IResult<FormResponse>> GetFormAndInputsBySlugAsync(string slug)
        {
            // The slug is joined as the slug query value: slug expo gives the GetFormBySlug route
            // followed by ?slug=expo.
            var response = await _httpClient.GetAsync(FormEndpoint.GetFormBySlug+ "?slug=" + slug);
            var result = await response.To<FormResponse>();
            return result;
        }

        public async Task<IResult<string>> AddFormAsync(FormRequest request)
        {
            var response = await _httpClient.PostAsJsonAsync(FormEndpoint.AddForm, request);
            return await response.ToResult<string>();
        }

        public async Task<IResult<string>> EditFormAsync(FormRequest request)
        {
            // The path id comes from request.Id, and the same request is the JSON body.
            var response = await _httpClient.PutAsJsonAsync(FormEndpoint.EditForm + "/" + request.Id, request);
            return await response.ToResult<string>();
        }

        public async Task<IResult<string>> DeleteFormAsync(int Id)
        {
            var response = await _httpClient.DeleteAsync(FormEndpoint.RemoveForm + "/" + Id);
            return await response.ToResult<string>();
        }
        public async Task<IResult<string>> DeleteSubmittedFormAsync(int Id)
        {
            // Goes to a separate route from DeleteFormAsync, so a submission id must not be passed
            // to DeleteFormAsync.
            var response = await _httpClient.DeleteAsync(FormEndpoint.RemoveSubmittedForm + "/" + Id);
            return await response.ToResult<string>();
        }

        /// <summary>
        /// The form id sits in the route and the input set is the body. The result is IResult
        /// without a payload, read by the parameterless ToResult.
        /// </summary>
        public async Task<IResult> UpdateFormInputsAsync(int formId, UpdateFormInputsRequest request)
        {
            var response = await _httpClient.PutAsJsonAsync(FormEndpoint.UpdateFormInputs(formId), request);
            return await response.ToResult();
        }


        public async Task<IResult<PaginatedList<FormInputResponse>>> GetFormInputsAsync(int page, int size, string name)
        {
            // Pages through form inputs across forms, optionally narrowed by name, as built by
            // FormEndpoint.GetFormInputs.
            var response = await _httpClient.GetAsync(FormEndpoint.GetFormInputs(page, size, name));
            var result = await response.To<PaginatedList<FormInputResponse>>();
            return result;
        }

        public async Task<IResult<FormResponse>> GetDynamicFormAsync()
        {
            // Takes no id; the route itself decides which dynamic form is returned.
            var response = await _httpClient.GetAsync(FormEndpoint.GetDynamicForm);
            var result = await response.To<FormResponse>();
            return result;
        }
        
        public async Task<IResult<PaginatedList<FormSubmittedResponse>>> GetUserSubmitFormsWithPaginationAsync(int page, int size, int? formId, int? formId2)
        {
            // Arguments are passed by name for page and size and by position for formId and
            // formId2. Null ids go to the builder as null, and it decides whether they are left
            // out.
            var response = await _httpClient.GetAsync(FormEndpoint.GetUserSubmitFormsWithPagination(page: page, size: size, formId, formId2));
            var result = await response.To<PaginatedList<FormSubmittedResponse>>();
            return result;
        }

        public async Task<IResult<PaginatedList<FormSubmittedResponse>>> GetUserSubmitForms()
        {
            // No paging values are sent, yet the body is read as a paginated list, so the route
            // sets the page.
            var response = await _httpClient.GetAsync(FormEndpoint.GetUserSubmitForms);
            var result = await response.To<PaginatedList<FormSubmittedResponse>>();
            return result;
        }

        public async Task<IResult> RegisterDynamicFormAsync(DynamicFormRequest request)
        {
            // Posts the filled dynamic form; only success or failure comes back, with no id.
            var response = await _httpClient.PostAsJsonAsync(FormEndpoint.RegisterDynamicForm, request);
            return await response.ToResult();
        }
        
        public async Task<IResult<int>> RegisterTicketDynamicFormAsync(DynamicFormRequest request)
        {
            var response = await _httpClient.PostAsJsonAsync(FormEndpoint.RegisterTicketDynamicForm, request);
            // Same body type as RegisterDynamicFormAsync, but the reply is read as IResult of int.
            return await response.To<int>();
        }
        
        public async Task<IResult<SubmitFormOnBehalfOfUserResponse>> SubmitFormOnBehalfOfUserAsync(DynamicFormRequest request)
        {
            // The route takes the form id from request.FormId, so the request must already carry
            // it.
            var response = await _httpClient.PostAsJsonAsync(FormEndpoint.SubmitFormOnBehalfOfUser(request.FormId), request);
            return await response.To< SubmitFormOnBehalfOfUserResponse>();
        }
       
        public async Task<IResult<RegisterByFormIdResponse>> RegisterFormByIdAsync(List<DynamicFormInputRequest> request,int formId)
        {
            // The body is the bare list of inputs; the form id travels only in the route.
            var response = await _httpClient.PostAsJsonAsync(FormEndpoint.RegisterByFormId(formId), request);
            return await response.To<RegisterByFormIdResponse>();
        }

        public async Task<IResult<RegisterByFormIdResponse>> EditFormBySubmitIdAsync(List<DynamicFormInputRequest> request,int formId)
        {
            // Uses PUT with the same body and reply types as RegisterFormByIdAsync. The id
            // argument is passed to EditFormBySubmitId as given.
            var response = await _httpClient.PutAsJsonAsync(FormEndpoint.EditFormBySubmitId(formId), request);
            return await response.To<RegisterByFormIdResponse>();
        }
        
        public async Task<IResult<FormInputResponse>> GetFormInputByIdAsync(int Id)
        {
            // Input id 9 requests the GetFormInputById route followed by /9.
            var response = await _httpClient.GetAsync(FormEndpoint.GetFormInputById + "/" + Id);
            var result = await response.To<FormInputResponse>();
            return result;
        }

        public async Task<IResult<string>> AddFormInputAsync(FormInputRequest request)
        {
            var response = await _httpClient.PostAsJsonAsync(FormEndpoint.AddFormInput, request);
            return await response.ToResult<string>();
        }

        public async Task<IResult<string>> EditFormInputAsync(FormInputRequest request)
        {
            // The path id comes from request.Id, and the same request goes out as the JSON body.
            var response = await _httpClient.PutAsJsonAsync(FormEndpoint.EditFormInput + "/" + request.Id, request);
            return await response.ToResult<string>();
        }

        public async Task<IResult<string>> DeleteFormInputAsync(int Id)
        {
            // Removes one input by id with a bodiless DELETE; the ToResult string result is
            // returned.
            var response = await _httpClient.DeleteAsync(FormEndpoint.RemoveFormInput + "/" + Id);
            return await response.ToResult<string>();
        }
    }
}

/*
 * Declares the client-side calls for forms, their inputs and their submissions. Form definitions
 * can be read without inputs, with inputs by id or slug, or through a submission id. Inputs have
 * their own paged listing and add, edit and delete calls. Submissions are built from a
 * DynamicFormRequest or from a list of DynamicFormInputRequest values, and are listed per form or
 * through the user-submission calls.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Shared.Requests.Exhibition.Form;
using Shared.Responses.Exhibition.Form;
using Shared.Wrapper;

namespace Presentation.Client.Infrastructure.Managers.Form
{
public interface IFormManager : IManager
{
    Task<IResult<List<GetTicketFormsResponse>>> GetTicketFormsAsync();
    Task<IResult<GetSubmitFormResponse>> GetSubmitForm(int formId, int userId);
    Task<IResult<PaginatedList<GetAllSubmitFormResponse>>> GetAllSubmitForms(int formId, int page, int size);
    Task<IResult<PaginatedList<FormWithOutInputsResponse>>> GetFormsAsync(int page, int size);
    Task<IResult<FormWithOutInputsResponse>> GetFormByIdAsync(int Id);
    Task<IResult<GetSubmitFormResponse>> GetFormAndInputsBySubmitIdAsync(int Id);
    Task<IResult<FormResponse>> GetFormAndInputsByIdAsync(int Id);
    Task<IResult<FormResponse>> GetFormAndInputsBySlugAsync(string slug);
    Task<IResult<string>> AddFormAsync(FormRequest request);
    Task<IResult<string>> EditFormAsync(FormRequest request);
    Task<IResult<string>> DeleteSubmittedFormAsync(int Id);
    Task<IResult<string>> DeleteFormAsync(int Id);
    /// <summary>
    /// Unlike the other edit calls, this one takes the form id apart from the request and returns a
    /// plain IResult with no data.
    /// </summary>
    Task<IResult> UpdateFormInputsAsync(int formId, UpdateFormInputsRequest request);

    Task<IResult<PaginatedList<FormInputResponse>>> GetFormInputsAsync(int page, int size, string name);
    Task<IResult<FormInputResponse>> GetFormInputByIdAsync(int Id);
    Task<IResult<string>> AddFormInputAsync(FormInputRequest request);
    Task<IResult<string>> EditFormInputAsync(FormInputRequest request);
    Task<IResult<string>> DeleteFormInputAsync(int Id);
    /// <summary>
    /// Both form ids are nullable, so either may be passed as null.
    /// </summary>
    Task<IResult<PaginatedList<FormSubmittedResponse>>> GetUserSubmitFormsWithPaginationAsync(int page, int size, int? formId, int? formId2);
    /// <summary>
    /// Takes no page or size, yet returns the same paged list type as the call above.
    /// </summary>
    Task<IResult<PaginatedList<FormSubmittedResponse>>> GetUserSubmitForms();

    Task<IResult<FormResponse>> GetDynamicFormAsync();

    Task<IResult<RegisterByFormIdResponse>> RegisterFormByIdAsync(List<DynamicFormInputRequest> request, int formId);

    /// <summary>
    /// Takes the same list of inputs as RegisterFormByIdAsync and returns the same
    /// RegisterByFormIdResponse type.
    /// </summary>
    Task<IResult<RegisterByFormIdResponse>> EditFormBySubmitIdAsync(List<DynamicFormInputRequest> request, int formId);
    Task<IResult> RegisterDynamicFormAsync(DynamicFormRequest request);
    /// <summary>
    /// Takes the same request type as RegisterDynamicFormAsync, but its result carries an int.
    /// </summary>
    Task<IResult<int>> RegisterTicketDynamicFormAsync(DynamicFormRequest request);
    Task<IResult<SubmitFormOnBehalfOfUserResponse>> SubmitFormOnBehalfOfUserAsync(DynamicFormRequest request);
}
}

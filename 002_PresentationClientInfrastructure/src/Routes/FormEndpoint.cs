/*
 * Builds form, form-input and form-submission URLs on Url.CoreApi, spread across the Admin, User
 * and public paths. Fields hold fixed paths, and methods insert form and submit ids into the path
 * or query, where a null id renders as empty.
 */
namespace Presentation.Client.Infrastructure.Routes;

public static class FormEndpoint
{
    public static string AddForm = $"{Url.CoreApi}/v1/fa/Form";
    public static string EditForm = $"{Url.CoreApi}/v1/fa/Form";
    public static string GetFormById = $"{Url.CoreApi}/v1/fa/Public/Form"; 
    public static string GetFormBySubmitId = $"{Url.CoreApi}/v1/fa/User/Form/Submit";
    public static string GetFormBySlug = $"{Url.CoreApi}/v1/fa/Form";
    public static string RemoveForm = $"{Url.CoreApi}/v1/fa/Form";
    public static string RemoveSubmittedForm = $"{Url.CoreApi}/v1/fa/User/Form/Submit";
    /// <summary>
    /// Always asks for page 1 with size 100; GetUserSubmitFormsWithPagination builds other pages.
    /// </summary>
    public static string GetUserSubmitForms = $"{Url.CoreApi}/v1/fa/User/Form/Submit/List?page=1&size=100";
    public static string UpdateFormInputs(int? formId) => $"{Url.CoreApi}/v1/fa/Form/{formId}/input";
    public static string GetFormsWithOutInputs(int? page, int? size) => $"{Url.CoreApi}/v1/fa/Form/List?page={page}&size={size}&containInputs=true";

    public static string GetAllSubmitForms(int? formId,int? page, int? size) =>
        $"{Url.CoreApi}/v1/fa/Admin/Form/{formId}/Submit/List?page={page}&size={size}";

    /// <summary>
    /// submitId is added by string concatenation, so a null id leaves submitId= with no value.
    /// </summary>
    public static string GetSubmitForm(int? formId, int? submitId) =>
        $"{Url.CoreApi}/v1/fa/Admin/Form/{formId}/Submit?submitId=" + submitId;

    /// <summary>
    /// The formsId key repeats for a second form: formId 3 and formId2 5 give
    /// formsId=3&amp;formsId=5, while a null formId2 adds nothing because the null branch
    /// interpolates as empty.
    /// </summary>
    public static string GetUserSubmitFormsWithPagination(int? page, int? size, int? formId, int? formId2) =>
        $"{Url.CoreApi}/v1/fa/User/Form/Submit/List?page={page}&size={size}&formsId={formId}" +
        $"{(formId2 is not null ? $"&formsId={formId2}" : null)}";

    public static string GetFormInputs(int? page, int? size,string name) => $"{Url.CoreApi}/v1/fa/Form/Input/List?page={page}&size={size}&name={Uri.EscapeDataString(name ?? string.Empty)}";
    public static string SubmitFormOnBehalfOfUser(int? formId) => $"{Url.CoreApi}/v1/fa/Admin/Form/{formId}/Submit";
    public static string AddFormInput = $"{Url.CoreApi}/v1/fa/Form/Input";
    public static string EditFormInput = $"{Url.CoreApi}/v1/fa/Form/Input";
    public static string GetFormInputById = $"{Url.CoreApi}/v1/fa/Form/Input";
    public static string RemoveFormInput = $"{Url.CoreApi}/v1/fa/Form/Input";
    /// <summary>
    /// Uses the public path, unlike SubmitFormOnBehalfOfUser, which builds under Admin.
    /// </summary>
    public static string RegisterByFormId(int? formId) => $"{Url.CoreApi}/v1/fa/public/Form/{formId}/Submit";
    /// <summary>
    /// The argument named formId fills the segment after Submit/.
    /// </summary>
    public static string EditFormBySubmitId(int? formId) => $"{Url.CoreApi}/v1/fa/User/Form/Submit/{formId}";
    /// <summary>
    /// GetDynamicForm and RegisterDynamicForm hold the same path.
    /// </summary>
    public static string GetDynamicForm = $"{Url.CoreApi}/v1/fa/Register/Booth/DynamicForm";
    public static string RegisterDynamicForm = $"{Url.CoreApi}/v1/fa/Register/Booth/DynamicForm";
    public static string RegisterTicketDynamicForm = $"{Url.CoreApi}/v1/fa/Form/TicketFillDynamicForm";
    public static string GetTicketForms = $"{Url.CoreApi}/v1/fa/Ticket/ListUserForm";
}

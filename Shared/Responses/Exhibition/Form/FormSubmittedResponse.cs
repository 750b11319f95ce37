/*
 * Lists a submission by Id, with a nullable FormId, the _Fa/_En form names and an optional
 * CreateDate.
 */
namespace Shared.Responses.Exhibition.Form
{
    public class FormSubmittedResponse
    {
        public int? FormId { get; set; }
        public int Id { get; set; }
        public string Name_Fa { get; set; }
        public string Name_En { get; set; }
        public DateTime? CreateDate { get; set; }
    }
}

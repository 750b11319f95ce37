/*
 * Returns one submission in full. It holds the Id, a non-nullable FormId, the names, an optional
 * CreateDate, a nested UserResponse, and the inputs with their Value strings.
 */
using Shared.Responses.Identity;

namespace Shared.Responses.Exhibition.Form
{
    public class GetSubmitFormResponse
    {
        public int Id { get; set; }
        public int FormId { get; set; }
        public string Name_Fa { get; set; }
        public string Name_En { get; set; }
        public DateTime? CreateDate { get; set; }
        public UserResponse User { get; set; }
        public List<FormInputResponse> Inputs { get; set; }
    }
}

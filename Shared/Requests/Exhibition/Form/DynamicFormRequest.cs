/*
 * Items starts as an empty list, so callers can add entries without a null check.
 */
namespace Shared.Requests.Exhibition.Form
{
    public class DynamicFormRequest
    {
        public int? FormId { get; set; }
        public List<DynamicFormInputRequest> Items { get; set; } = new();
    }
}

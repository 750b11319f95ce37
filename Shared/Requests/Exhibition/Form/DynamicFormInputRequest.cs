/*
 * One answer: the input Id and its entered Value as a string.
 */
namespace Shared.Requests.Exhibition.Form
{
    public class DynamicFormInputRequest
    {
        public int Id { get; set; }
        public string Value { get; set; }
    }
}

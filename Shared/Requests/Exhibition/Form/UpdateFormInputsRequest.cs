/*
 * Carries a list of input ids, which is null unless assigned.
 */
namespace Shared.Requests.Exhibition.Form
{
    public class UpdateFormInputsRequest
    {
        public List<int> InputIds { get; set; }
    }
}

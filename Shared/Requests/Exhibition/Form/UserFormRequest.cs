/*
 * Wraps the list of user form inputs; Inputs starts null.
 */
namespace Shared.Requests.Exhibition.Form
{
    public class UserFormRequest
    {
        public List<UserFormInputRequest> Inputs { get; set; }
    }
}

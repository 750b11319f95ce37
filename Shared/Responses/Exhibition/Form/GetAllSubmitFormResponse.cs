/*
 * Pairs a submission Id with the UserResponse of the user it belongs to.
 */
using Shared.Responses.Identity;

namespace Shared.Responses.Exhibition.Form
{
    public class GetAllSubmitFormResponse
    {
        public int Id { get; set; }
        public UserResponse User { get; set; }
    }
}

/*
 * Links a user to a mentor. It holds both the nested Mentor and User objects and their separate
 * ids, plus four business text fields in _Fa only.
 */
using Shared.Responses.Identity;

namespace Shared.Responses.Exhibition.Mentor
{
    public class RegisterMentorResponse
    {
        public MentorResponse Mentor { get; set; }
        public int MentorId { get; set; }
        public UserResponse User { get; set; }
        public int UserId { get; set; }
        public string Activity_Fa { get; set; }
        public string BusinessDescription_Fa { get; set; }
        public string BusinessStatus_Fa { get; set; }
        public string WorkAddress_Fa { get; set; }
    }
}

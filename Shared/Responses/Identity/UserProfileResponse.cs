/*
 * Profile fields: two job strings, Company, Linkedin, nullable Country and Province numbers, and a
 * list of Interests numbers.
 */
namespace Shared.Responses.Identity
{
    public class UserProfileResponse
    {
        public string Job_Fa { get; set; }
        public string Job_En { get; set; }
        public string Company { get; set; }
        public string Linkedin { get; set; }
        public int? Country { get; set; }
        public int? Province { get; set; }
        public List<int> Interests { get; set; }
    }
}

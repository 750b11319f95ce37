/*
 * Sub-program with Fa and En text, an optional start and end, a WillBeHeld flag, an int LikePolicy
 * and a list of speaker ids. This type holds no rule that relates EndDate to StartDate.
 */
namespace Shared.Requests.Exhibition.Program
{
    public class SubProgramRequest
    {
        public string Name_Fa { get; set; }
        public string Name_En { get; set; }
        public string Description_Fa { get; set; }
        public string Description_En { get; set; }
        public DateTime? StartDate { get; set; }
        public DateTime? EndDate { get; set; }
        public bool WillBeHeld { get; set; }
        public int LikePolicy { get; set; }
        public List<int> Speakers { get; set; }
        public int Id { get; set; }
    }
}

using Shared.Responses.Exhibition.Speaker;

namespace Shared.Responses.Exhibition.Program
{
    /// <summary>A sub-program as the programme is read back, with its speakers in full.</summary>
    public class SubProgramDetailResponse
    {
        public int Id { get; set; }
        public string Name_Fa { get; set; }
        public string Name_En { get; set; }
        public string Description_Fa { get; set; }
        public string Description_En { get; set; }
        public bool WillBeHeld { get; set; }
        public int LikePolicy { get; set; }
        public DateTime? StartDate { get; set; }
        public DateTime? EndDate { get; set; }
        public List<SpeakerResponse> Speakers { get; set; }
    }
}

namespace Shared.Responses.Exhibition.Booth
{
    public class EditBoothResponse
    {
        public BoothOwnerResponse Owner { get; set; }
        public int BoothType { get; set; }
        public int Country { get; set; }
        public int? Field { get; set; }
        public int? Province { get; set; }
    }
}

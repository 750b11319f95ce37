namespace Shared.Responses.Exhibition.Sponsor
{
    public class SponsorResponse
    {
        public int Id { get; set; }
        public string Name_Fa { get; set; }
    }
}

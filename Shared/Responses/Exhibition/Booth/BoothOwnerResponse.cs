namespace Shared.Responses.Exhibition.Booth
{
    public class BoothOwnerResponse
    {
        public int PhoneNumber { get; set; }
        public string FullName_Fa { get; set; }
        public string FullName_En { get; set; }
    }
}

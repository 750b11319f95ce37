namespace Shared.Responses.Exhibition.Booth
{
    public class EditBoothResponse
    {
        public BoothOwnerResponse Owner { get; set; }
    }
}

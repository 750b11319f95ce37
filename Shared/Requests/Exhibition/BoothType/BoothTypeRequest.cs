namespace Shared.Requests.Exhibition.BoothType
{
    public class BoothTypeRequest
    {
    }
}

namespace Shared.Requests.Exhibition.Booth
{
    public class ExhibitorRequest
    {
    }
}

namespace Shared.Requests.Exhibition.Dalsatec
{
    public class DalsatecRequest
    {
    }
}

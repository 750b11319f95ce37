using Shared.Responses.Exhibition.Time;
namespace Shared.Responses.Exhibition.Booth
{
    public class UserInterViewTimeResponse
    {
        public TimeResponse time { get; set; }
        public object code { get; set; }
    }
}

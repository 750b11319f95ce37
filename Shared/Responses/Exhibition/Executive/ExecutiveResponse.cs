/*
 * Describes an executive by Id, names in _Fa and _En, a Logo and a WebAddress.
 */
namespace Shared.Responses.Exhibition.Executive
{
    public class ExecutiveResponse
    {
        public int Id { get; set; }
        public string Name_Fa { get; set; }
        public string Name_En { get; set; }
        public string Logo { get; set; }
        public string WebAddress { get; set; }
    }
}

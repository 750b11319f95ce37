/*
 * Holds a province's nullable Id and its _Fa and _En names.
 */
namespace Shared.Responses.Exhibition.Common
{
    public class ProvinceResponse
    {
        public int? Id { get; set; }
        public string Name_Fa { get; set; }
        public string Name_En { get; set; }
    }
}

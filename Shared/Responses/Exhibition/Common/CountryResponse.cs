/*
 * Holds a country's integer Id and its _Fa and _En names.
 */
namespace Shared.Responses.Exhibition.Common
{
    public class CountryResponse
    {
        public int Id { get; set; }
        public string Name_Fa { get; set; }
        public string Name_En { get; set; }
    }
}

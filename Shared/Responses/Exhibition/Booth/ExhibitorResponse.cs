/*
 * Identifies an exhibitor by Id, with an Avatar and full names in _Fa and _En.
 */
namespace Shared.Responses.Exhibition.Booth
{
    public class ExhibitorResponse
    {
        public int Id { get; set; }
        public string Avatar { get; set; }
        public string FullName_En { get; set; }
        public string FullName_Fa { get; set; }
    }
}

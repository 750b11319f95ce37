/*
 * Holds one FAQ entry: an Id plus a question and an answer, each in _Fa and _En.
 */
namespace Shared.Responses.Exhibition.Faq
{
    public class FaqResponse
    {
        public int Id { get; set; }
        public string Question_Fa { get; set; }
        public string Question_En { get; set; }
        public string Answer_Fa { get; set; }
        public string Answer_En { get; set; }
    }
}

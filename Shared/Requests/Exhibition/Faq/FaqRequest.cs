/*
 * FAQ entry holding a question and an answer in Fa and En; its Id is a string, not an int.
 */
namespace Shared.Requests.Exhibition.Faq
{
    public class FaqRequest
    {
        public string Id { get; set; }
        public string Question_Fa { get; set; }
        public string Question_En { get; set; }
        public string Answer_Fa { get; set; }
        public string Answer_En { get; set; }
    }
}

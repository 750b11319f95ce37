/*
 * Lists one discount code briefly: Id, a single Name, Code and an integer Percent.
 */
namespace Shared.Responses.Exhibition.DiscountCode
{
    public class GetAllDiscountCodeResponse
    {
        public int Id { get; set; }
        public string Name { get; set; }
        public string Code { get; set; }
        public int Percent { get; set; }
    }
}

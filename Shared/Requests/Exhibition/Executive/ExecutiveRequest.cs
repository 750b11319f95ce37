namespace Shared.Requests.Exhibition.Executive
{
    public class ExecutiveRequest
    {
        public string Logo { get; set; }
        public string Name_Fa { get; set; }
        public string Name_En { get; set; }
        public string WebAddress { get; set; }
        public int Id { get; set; }
    }
}

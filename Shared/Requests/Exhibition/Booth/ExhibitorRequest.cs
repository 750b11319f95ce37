namespace Shared.Requests.Exhibition.Booth
{
    /// <summary>
    /// No validation attributes; every field may stay null.
    /// </summary>
    public class ExhibitorRequest
    {
        public string Mobile { get; set; }
        public string FullName_Fa { get; set; }
        public string FullName_En { get; set; }
    }
}

namespace Shared.Requests.Exhibition.Booth
{
    /// <summary>
    /// Every filter is nullable or a string, so any combination can be left unset.
    /// </summary>
    public class GetAllBoothsRequest
    {
        public int? Country { get; set; }
        public int? Province { get; set; }
        public int? BoothType { get; set; }
        public int? Field { get; set; }
        /// <summary>
        /// Nullable bool with three states: true, false, or null for unset.
        /// </summary>
        public bool? ContainVirtual { get; set; }
        public int? States { get; set; }
        public string OwnerName { get; set; }
        public string OwnerMobile { get; set; }
    }
}

/*
 * Holds a booth owner's PhoneNumber, Username, and full name in both _Fa and _En forms.
 */
namespace Shared.Responses.Exhibition.Booth
{
    public class BoothOwnerResponse
    {
        public string PhoneNumber { get; set; }
        public string FullName_Fa { get; set; }
        public string FullName_En { get; set; }
        public string Username { get; set; }
    }
}

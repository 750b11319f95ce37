namespace Shared.Requests.Identity
{
    public class RegisterBasicInfoRequest
    {
        public string Session { get; set; }
        public string Language { get; set; }
        public string BirthDate { get; set; }
        public string ConfirmPassword { get; set; }
        public string Degree { get; set; }
        public string Email { get; set; }
        public string Firstname { get; set; }
        public string Lastname { get; set; }
        public string Major { get; set; }
        public string NationalCode { get; set; }
        public string Password { get; set; }
    }
}

/*
 * Each segment begins with a slash and has none at the end, so segments join by plain
 * concatenation: Auth followed by Token gives "/Auth/Token". As const fields, their values are
 * copied into every assembly that reads them, so a changed value reaches those assemblies only
 * after they are rebuilt.
 */
namespace Presentation.Client.Infrastructure.Routes
{
    /// <summary>
    /// Path segments of the template routes; each is "/" and its own name.
    /// </summary>
    public class Apis
    {
        /// <summary>
        /// A path made from Auth plus a further segment contains "/Auth/", so
        /// HttpInterceptorManager sends it without a token refresh. Auth alone at the end of a path
        /// does not match.
        /// </summary>
        public const string Auth = "/Auth";
        public const string Token = "/Token";
        public const string Otp = "/Otp";
        public const string Request = "/Request";
        public const string Resend = "/Resend";
        public const string Verify = "/Verify";
        public const string Register = "/Register";
        public const string BasicInfo = "/BasicInfo";
        public const string User = "/User";
        public const string Profile = "/Profile";
        public const string Admin = "/Admin";
        public const string ResetPassword = "/ResetPassword";
        public const string Reset = "/Reset";
        public const string Role = "/Role";
        public const string Booth = "/Booth";
        public const string Favorite = "/Favorite";
        public const string Agenda = "/Agenda";
        public const string Ugc = "/Ugc";
        public const string GetToken = "/GetToken";
        public const string RefreshToken = "/RefreshToken";
        public const string Interview = "/Interview";
        public const string Time = "/Time";
        public const string InterviewTime = "/InterviewTime";
        public const string Ticket = "/Ticket";
        public const string Price = "/Price";
        public const string Group = "/Group";
        public const string Sponsor = "/Sponsor";
        public const string SponsorCategory = "/SponsorCategory";
        public const string Speaker = "/Speaker";
        public const string Snack = "/Snack";
        public const string Scan = "/Scan";
    }
}

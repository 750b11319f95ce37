/*
 * Builds user URLs: admin lookups and role links made per call, then format templates for sign-in,
 * registration, profile and password reset.
 */
namespace Presentation.Client.Infrastructure.Routes;

public static class UserEndpoint
{
    /// <summary>
    /// The search goes out escaped as filter, with null as empty; "a&amp;b" becomes filter=a%26b,
    /// and null paging leaves values blank.
    /// </summary>
    public static string GetAll(string search, int? page, int? pageSize, string sortDir, string sortColumnName)
    {
        return $"{Url.CoreApi}{ApiPrefix.v1}{LangPrefix.fa}{Apis.Admin}{Apis.User}/List?filter={Uri.EscapeDataString(search ?? string.Empty)}&page={page}&size={pageSize}";
    }

    /// <summary>
    /// A fixed identity path without version or language prefix, unlike Delete and GetUserById.
    /// </summary>
    public static string Get(int userId)
    {
        return $"{Url.CoreApi}/api/identity/user/{userId}";
    }
    public static string Delete(int userId)
    {
        return $"{Url.CoreApi}{ApiPrefix.v1}{LangPrefix.fa}{Apis.Admin}{Apis.User}/{userId}";
    }

    /// <summary>
    /// Also a fixed identity path, with the user id as the last segment.
    /// </summary>
    public static string GetUserRoles(int userId)
    {
        return $"{Url.CoreApi}/api/identity/user/roles/{userId}";
    }
    public static string GetUserById(int userId)
    {
        // Uses a literal "/user" segment after the admin prefix instead of Apis.User.
        return $"{Url.CoreApi}{ApiPrefix.v1}{LangPrefix.fa}{Apis.Admin}/user/{userId}";
    }
    /// <summary>
    /// Puts both ids in the path, so (12, 3) ends .../12{Role}/3; AddRoleById returns the identical
    /// string.
    /// </summary>
    public static string DeleteRoleUserById(int userId,int roleId)
    {
        return $"{Url.CoreApi}{ApiPrefix.v1}{LangPrefix.fa}{Apis.Admin}{Apis.User}/{userId}{Apis.Role}/{roleId}";

    }
    public static string AddRoleById(int userId, int roleId)
    {
        return $"{Url.CoreApi}{ApiPrefix.v1}{LangPrefix.fa}{Apis.Admin}{Apis.User}/{userId}{Apis.Role}/{roleId}";

    }
    #region User

    /// <summary>
    /// The three OTP templates keep a literal {0} where other URLs carry the language prefix, so
    /// each needs string.Format before use.
    /// </summary>
    public static string OTPRequest = $"{Url.CoreApi}{ApiPrefix.v1}/{{0}}{Apis.Auth}{Apis.Token}{Apis.Otp}{Apis.Request}";
    public static string OTPResend = $"{Url.CoreApi}{ApiPrefix.v1}/{{0}}{Apis.Auth}{Apis.Token}{Apis.Otp}{Apis.Resend}";
    public static string OTPVerify = $"{Url.CoreApi}{ApiPrefix.v1}/{{0}}{Apis.Auth}{Apis.Token}{Apis.Otp}{Apis.Verify}";

    /// <summary>
    /// Registration templates share the same {0} slot and must also be formatted before use.
    /// </summary>
    public static string Register = $"{Url.CoreApi}{ApiPrefix.v1}/{{0}}{Apis.Register}{Apis.Request}";
    public static string Resend = $"{Url.CoreApi}{ApiPrefix.v1}/{{0}}{Apis.Register}{Apis.Resend}";
    public static string Verify = $"{Url.CoreApi}{ApiPrefix.v1}/{{0}}{Apis.Register}{Apis.Verify}";
    public static string RegisterBasicInfo = $"{Url.CoreApi}{ApiPrefix.v1}/{{0}}{Apis.Register}{Apis.BasicInfo}";
    public static string Profile = $"{Url.CoreApi}{ApiPrefix.v1}/{{0}}{Apis.User}{Apis.Profile}";
    /// <summary>
    /// Unlike its neighbours in this region, this URL is fixed to the admin path and LangPrefix.fa
    /// with no {0} slot.
    /// </summary>
    public static string AddUser = $"{Url.CoreApi}{ApiPrefix.v1}{LangPrefix.fa}{Apis.Admin}{Apis.User}";
    /// <summary>
    /// Builds exactly the same template as Verify.
    /// </summary>
    public static string ConfirmPhoneNumber = $"{Url.CoreApi}{ApiPrefix.v1}/{{0}}{Apis.Register}{Apis.Verify}";
    #endregion
    #region Reset Password
    /// <summary>
    /// The reset-password templates also keep a {0} slot, filled by string.Format like the sign-in
    /// templates.
    /// </summary>
    public static string GetCodeResetPassword = $"{Url.CoreApi}{ApiPrefix.v1}/{{0}}{Apis.ResetPassword}{Apis.Request}";
    public static string GetResetToken = $"{Url.CoreApi}{ApiPrefix.v1}/{{0}}{Apis.ResetPassword}{Apis.Verify}";
    public static string ResendCodeResetPassword = $"{Url.CoreApi}{ApiPrefix.v1}/{{0}}{Apis.ResetPassword}{Apis.Resend}";
    public static string ResetPassword = $"{Url.CoreApi}{ApiPrefix.v1}/{{0}}{Apis.ResetPassword}{Apis.Reset}";

    #endregion
}

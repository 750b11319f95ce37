/*
 * The code flows share one pattern. Start adds a Session record with a random session id, its kind
 * and its mobile, and Send gives that record a five-digit code and an expiry in ticks. Resend
 * finds the record by the posted session id and kind and sends a fresh code. Check requires that
 * record, an unexpired code and a match with the trimmed posted code. On success, the otp flow
 * deletes the session and issues tokens. The register flow marks the session verified, creating
 * the user if needed, for BasicInfo. The reset flow stores a random token that Reset must receive
 * before it saves the password.
 */
using System.Security.Cryptography;
using System.Text.Json.Nodes;
using static Server.Api;

namespace Server;

/// <summary>
/// Sign-in: registration, one-time-code login, password reset, password login, refresh, change
/// password and the profile. Each one-time code is random and printed on the console, as the SMS
/// gateway would send it.
/// </summary>
public static class AuthEndpoints
{
    public static void Map(IEndpointRouteBuilder v1, IEndpointRouteBuilder root)
    {
        Api.Map(v1, "POST", "/Auth/Token/Otp/Request", Access.Anyone, c => StartForAccount(c, "otp"));
        Api.Map(v1, "POST", "/Auth/Token/Otp/Resend", Access.Anyone, c => Resend(c, "otp"));
        Api.Map(v1, "POST", "/Auth/Token/Otp/Verify", Access.Anyone, c =>
        {
            if (!Check(c, "otp", out var session, out var error))
            {
                return error;
            }
            c.Store["Session"].Remove(session);
            return Ok(c.Tokens.Issue(c.Store, Users.ByMobile(c.Store, Json.Str(session["mobile"]))));
        });

        Api.Map(v1, "POST", "/Register/Request", Access.Anyone, c =>
        {
            var mobile = Users.Normalize(Json.Str(c.Obj["mobile"]));
            if (mobile is null || mobile.Length < 12)
            {
                return Fail(400, c.T("شماره موبایل معتبر نیست", "The mobile number is not valid"));
            }
            return Users.ByMobile(c.Store, mobile) != null
                ? Fail(400, c.T("این شماره موبایل قبلا ثبت نام کرده است", "This mobile number is already registered"))
                : Ok(Start(c, "register", mobile));
        });
        Api.Map(v1, "POST", "/Register/Resend", Access.Anyone, c => Resend(c, "register"));
        Api.Map(v1, "POST", "/Register/Verify", Access.Anyone, c =>
        {
            if (!Check(c, "register", out var session, out var error))
            {
                return error;
            }
            var user = Users.ByMobile(c.Store, Json.Str(session["mobile"])) ?? Users.Create(c.Store, Json.Str(session["mobile"]));
            session["verified"] = true;
            return Ok(new JsonObject { ["session"] = Json.Copy(session["session"]), ["userName"] = Json.Copy(user["userName"]) });
        });
        Api.Map(v1, "POST", "/Register/BasicInfo", Access.Anyone, BasicInfo);

        Api.Map(v1, "POST", "/ResetPassword/Request", Access.Anyone, c => StartForAccount(c, "reset"));
        Api.Map(v1, "POST", "/ResetPassword/Resend", Access.Anyone, c => Resend(c, "reset"));
        Api.Map(v1, "POST", "/ResetPassword/Verify", Access.Anyone, c =>
        {
            if (!Check(c, "reset", out var session, out var error))
            {
                return error;
            }
            session["token"] = Convert.ToHexString(RandomNumberGenerator.GetBytes(16));
            return Ok(new JsonObject { ["token"] = Json.Copy(session["token"]) });
        });
        Api.Map(v1, "POST", "/ResetPassword/Reset", Access.Anyone, c =>
        {
            var session = Find(c, "reset");
            if (session == null || Json.Empty(session["token"]) || Json.Str(session["token"]) != Json.Str(c.Obj["token"]))
            {
                return Fail(400, c.T("درخواست بازیابی رمز عبور معتبر نیست", "The password reset request is not valid"));
            }
            if (PasswordError(c, Json.Str(c.Obj["password"]), Json.Str(c.Obj["confirmPassword"])) is string problem)
            {
                return Fail(400, problem);
            }
            Users.ByMobile(c.Store, Json.Str(session["mobile"]))["password"] = Json.Copy(c.Obj["password"]);
            c.Store["Session"].Remove(session);
            return Ok(c.T("رمز عبور با موفقیت تغییر کرد", "The password was changed"));
        });

        Api.Map(v1, "POST", "/Auth/GetToken", Access.Anyone, c =>
        {
            var user = Users.ByMobile(c.Store, Json.Str(c.Obj["mobile"]) ?? Json.Str(c.Obj["userName"]) ?? Json.Str(c.Obj["email"]));
            var password = Json.Str(c.Obj["password"]);
            return user != null && !string.IsNullOrEmpty(password) && Json.Str(user["password"]) == password
                ? Ok(c.Tokens.Issue(c.Store, user))
                : Fail(400, c.T("شماره موبایل یا رمز عبور اشتباه است", "Wrong mobile number or password"));
        });
        Api.Map(v1, "POST", "/Auth/RefreshToken", Access.Anyone, c =>
        {
            // Only the sub claim of the posted token is used, and the token is read with
            // checkLifetime off. The posted refresh token must equal the non-empty one stored on
            // that user.
            var claims = c.Tokens.Read(Json.Str(c.Obj["token"]) ?? "", checkLifetime: false);
            var user = c.Store.Find("User", int.TryParse(claims?.FindFirst("sub")?.Value, out var id) ? id : null);
            return user != null && !Json.Empty(user["refreshToken"]) && Json.Str(user["refreshToken"]) == Json.Str(c.Obj["refreshToken"])
                ? Ok(c.Tokens.Issue(c.Store, user))
                : Fail(401, c.T("لطفا دوباره وارد شوید", "Please sign in again"));
        });

        Api.Map(root, "PUT", "/api/identity/account/changepassword", Access.User, c =>
        {
            // The current password is compared only when one is stored. A user whose stored
            // password reads as null can set a new one without giving it.
            if (Json.Str(c.User["password"]) is string old && old != Json.Str(c.Obj["password"]))
            {
                return Fail(400, c.T("رمز عبور فعلی اشتباه است", "The current password is wrong"));
            }
            if (PasswordError(c, Json.Str(c.Obj["newPassword"]), Json.Str(c.Obj["confirmNewPassword"])) is string problem)
            {
                return Fail(400, problem);
            }
            c.User["password"] = Json.Copy(c.Obj["newPassword"]);
            return Ok(c.T("رمز عبور با موفقیت تغییر کرد", "The password was changed"));
        });

        Api.Map(v1, "GET", "/User/Profile", Access.User, c => Ok(Profile(c.User)));
        Api.Map(v1, "PUT", "/User/Profile", Access.User, c =>
        {
            foreach (var key in new[] { "fullName_Fa", "fullName_En", "email", "gender", "avatar", "language" })
            {
                c.User[key] = Json.Copy(c.Obj[key]);
            }
            var profile = c.Obj["profile"] as JsonObject ?? Json.Obj();
            profile["interests"] = Json.Array(Json.Ints(profile["interests"]));
            c.User["profile"] = Json.Copy(profile);
            return Ok(c.T("اطلاعات با موفقیت ذخیره شد", "Saved"));
        });
    }

    /// <summary>Starts a code session of this kind for the account of the posted mobile; 404 without one.</summary>
    private static IResult StartForAccount(Ctx c, string kind) => Users.ByMobile(c.Store, Json.Str(c.Obj["mobile"])) is JsonObject user
        ? Ok(Start(c, kind, Json.Str(user["mobile"])))
        : Fail(404, c.T("کاربری با این شماره موبایل ثبت نام نکرده است", "No account has this mobile number"));

    /// <summary>ProfileResponse: the mobile without "+", and a profile that is never null.</summary>
    private static JsonObject Profile(JsonObject user)
    {
        var profile = user["profile"]?.DeepClone().AsObject() ?? Json.Obj();
        profile["interests"] = Json.Array(Json.Ints(profile["interests"]));
        return new JsonObject
        {
            ["id"] = Json.Copy(user["id"]),
            ["fullName_Fa"] = Json.Copy(user["fullName_Fa"]),
            ["fullName_En"] = Json.Copy(user["fullName_En"]),
            ["mobile"] = Json.Copy(user["userName"]),
            ["email"] = Json.Copy(user["email"]),
            ["gender"] = Json.Copy(user["gender"]),
            ["avatar"] = Json.Copy(user["avatar"]),
            ["language"] = Json.Copy(user["language"]),
            ["profile"] = profile,
        };
    }

    /// <summary>
    /// Registration's last step: by the verified registration session, or, without one, for the
    /// signed-in user (a user who signed in by code before giving this information).
    /// </summary>
    private static IResult BasicInfo(Ctx c)
    {
        var session = Find(c, "register");
        // A registration session that is unverified or missing falls back to the signed-in user.
        // When there is neither, the call is refused.
        var user = session != null && Json.Bool(session["verified"]) ? Users.ByMobile(c.Store, Json.Str(session["mobile"])) : c.User;
        if (user == null)
        {
            return Fail(400, c.T("ابتدا شماره موبایل خود را تایید کنید", "Please confirm your mobile number first"));
        }
        var b = c.Obj;
        if (PasswordError(c, Json.Str(b["password"]), Json.Str(b["confirmPassword"])) is string problem)
        {
            return Fail(400, problem);
        }
        foreach (var key in new[] { "language", "firstName", "lastName", "nationalCode", "birthDate", "degree", "major", "email", "password" })
        {
            user[key] = Json.Copy(b[key]);
        }
        var name = $"{Json.Str(b["firstName"])} {Json.Str(b["lastName"])}".Trim();
        user["fullName_Fa"] = name;
        user["fullName_En"] = name;
        if (session != null)
        {
            c.Store["Session"].Remove(session);
        }
        return Ok(c.Tokens.Issue(c.Store, user));
    }

    private static string PasswordError(Ctx c, string password, string confirm)
    {
        if (string.IsNullOrEmpty(password) || password.Length < 6)
        {
            return c.T("رمز عبور باید حداقل ۶ کاراکتر باشد", "The password must have at least 6 characters");
        }
        return password == confirm ? null : c.T("رمز عبور و تکرار آن یکسان نیستند", "The password and its confirmation differ");
    }

    private static JsonObject Start(Ctx c, string kind, string mobile)
    {
        var session = Json.Obj();
        session["session"] = Guid.NewGuid().ToString("N");
        session["kind"] = kind;
        session["mobile"] = mobile;
        c.Store.Add("Session", session);
        Send(session);
        return new JsonObject { ["session"] = Json.Copy(session["session"]) };
    }

    /// <summary>A fresh code for the session, valid five minutes, "sent" by printing it.</summary>
    private static void Send(JsonObject session)
    {
        session["code"] = RandomNumberGenerator.GetInt32(10000, 100000).ToString();
        session["expires"] = DateTime.UtcNow.AddMinutes(5).Ticks;
        Console.WriteLine($"SMS to {Json.Str(session["mobile"])}: your {Json.Str(session["kind"])} code is {Json.Str(session["code"])}");
    }

    private static JsonObject Find(Ctx c, string kind)
    {
        var id = Json.Str(c.Obj["session"]);
        return c.Store["Session"].FirstOrDefault(s => id != null && Json.Str(s["session"]) == id && Json.Str(s["kind"]) == kind);
    }

    private static IResult Resend(Ctx c, string kind)
    {
        var session = Find(c, kind);
        if (session == null)
        {
            return Fail(400, c.T("درخواست معتبر نیست، دوباره شروع کنید", "The request is not valid, please start again"));
        }
        Send(session);
        return Ok(new JsonObject { ["session"] = Json.Copy(session["session"]) });
    }

    private static bool Check(Ctx c, string kind, out JsonObject session, out IResult error)
    {
        session = Find(c, kind);
        error = null;
        if (session == null)
        {
            error = Fail(400, c.T("درخواست معتبر نیست، دوباره شروع کنید", "The request is not valid, please start again"));
        }
        else if (Json.Dec(session["expires"]) < DateTime.UtcNow.Ticks)
        {
            error = Fail(400, c.T("کد منقضی شده است", "The code has expired"));
        }
        else if (Json.Str(session["code"]) != Json.Str(c.Obj["code"])?.Trim())
        {
            error = Fail(400, c.T("کد وارد شده اشتباه است", "The code is wrong"));
        }
        return error == null;
    }
}

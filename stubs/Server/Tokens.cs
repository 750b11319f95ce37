using System.IdentityModel.Tokens.Jwt;
using System.Security.Claims;
using System.Security.Cryptography;
using System.Text;
using System.Text.Json.Nodes;
using Microsoft.IdentityModel.Tokens;

namespace Server;

/// <summary>
/// Signs and checks the JWTs (HS256, key "Jwt:Key"). The payload carries what the client reads:
/// role, permission, name, fullName_Fa, fullName_En, sub/nameid and exp.
/// </summary>
public class Tokens
{
    private readonly JwtSecurityTokenHandler handler = new() { MapInboundClaims = false };
    private readonly SymmetricSecurityKey key;
    private readonly int days;

    public Tokens(IConfiguration config)
    {
        var secret = config["Jwt:Key"];
        key = new SymmetricSecurityKey(string.IsNullOrEmpty(secret) ? RandomNumberGenerator.GetBytes(32) : Encoding.UTF8.GetBytes(secret));
        days = int.TryParse(config["Jwt:Days"], out var d) ? d : 30;
    }

    /// <summary>A new token and refresh token for the user, as TokenWithUserResponse.</summary>
    public JsonObject Issue(Store store, JsonObject user)
    {
        var id = Json.Str(user["id"]);
        var payload = new JwtPayload
        {
            ["sub"] = id,
            ["nameid"] = id,
            ["name"] = Json.Str(user["userName"]),
            ["fullName_Fa"] = Json.Str(user["fullName_Fa"]) ?? "",
            ["fullName_En"] = Json.Str(user["fullName_En"]) ?? "",
            ["role"] = Users.Roles(store, user).ToArray(),
            ["permission"] = Users.Permissions(store, user).ToArray(),
            ["iat"] = EpochTime.GetIntDate(DateTime.UtcNow),
            ["exp"] = EpochTime.GetIntDate(DateTime.UtcNow.AddDays(days)),
        };
        var token = new JwtSecurityToken(new JwtHeader(new SigningCredentials(key, SecurityAlgorithms.HmacSha256)), payload);
        user["refreshToken"] = Convert.ToBase64String(RandomNumberGenerator.GetBytes(32));
        return new JsonObject
        {
            ["token"] = handler.WriteToken(token),
            ["refreshToken"] = Json.Copy(user["refreshToken"]),
            ["user"] = Users.View(store, user),
        };
    }

    /// <summary>The claims of a valid token, or null.</summary>
    public ClaimsPrincipal Read(string token, bool checkLifetime = true)
    {
        try
        {
            return handler.ValidateToken(token, new TokenValidationParameters
            {
                ValidateIssuer = false,
                ValidateAudience = false,
                ValidateLifetime = checkLifetime,
                IssuerSigningKey = key,
            }, out _);
        }
        catch (Exception e) when (e is SecurityTokenException or ArgumentException)
        {
            return null;
        }
    }
}

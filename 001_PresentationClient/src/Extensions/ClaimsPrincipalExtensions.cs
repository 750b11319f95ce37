/*
 * Extension methods that read the signed-in user's claims. Roles and permissions collect every
 * matching claim; the name lookups return the first match, or null when the claim is absent.
 */
using System.Security.Claims;

namespace Presentation.Client.Extensions
{
    /// <summary>Reads the claims of the signed-in user's token.</summary>
    public static class ClaimsPrincipalExtensions
    {
        public static List<string> GetRoles(this ClaimsPrincipal claimsPrincipal)
            => claimsPrincipal.FindAll(ClaimTypes.Role).Select(c => c.Value).ToList();

        /// <summary>
        /// Reads claims of the literal type "permission"; a user with none gets an empty array, not
        /// null.
        /// </summary>
        public static string[] GetPermissions(this ClaimsPrincipal claimsPrincipal)
            => claimsPrincipal.FindAll("permission").Select(c => c.Value).ToArray();

        public static string GetUserName(this ClaimsPrincipal claimsPrincipal)
            => claimsPrincipal.FindFirst(ClaimTypes.Name)?.Value;

        public static string GetFaFullName(this ClaimsPrincipal claimsPrincipal)
            => claimsPrincipal.FindFirst("fullName_Fa")?.Value;

        public static string GetEnFullName(this ClaimsPrincipal claimsPrincipal)
            => claimsPrincipal.FindFirst("fullName_En")?.Value;
    }
}

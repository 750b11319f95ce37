/*
 * A role's id and name; ToString returns only the id, such as "3".
 */
namespace Shared.Constants.Role
{
    public class UserRoleModel
    {
        public int Id { get; set; }
        public string Name { get; set; }

        public override string ToString() => Id.ToString();
    }
}

namespace Server;

/// <summary>Who may call an operation: anyone, a signed-in user, or staff (a user holding a permission).</summary>
public enum Access
{
    Anyone,
    User,
    Staff,
}

/// <summary>
/// How the player logged in. Guess is the guest login.
/// </summary>
public enum LoginType
{
    Password,
    Guess,
    FB
}

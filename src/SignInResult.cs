using Firebase.Auth;

/// <summary>
/// Outcome of a successful Firebase sign-in; a failed sign-in is reported as a null result instead.
/// </summary>
public class SignInResult
{
    public FirebaseUser User { get; private set; }

    public SignInResult(FirebaseUser user)
    {
        User = user;
    }
}

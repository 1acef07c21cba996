/*
 * Holds the Firebase user of one sign-in; only the constructor sets it.
 */
using Firebase.Auth;

public class SignInResult
{
    public FirebaseUser User { get; private set; }

    public SignInResult(FirebaseUser user)
    {
        User = user;
    }
}

/// <summary>
/// Remembers whether local and remote progress have been reconciled, which gates the timed upload.
/// </summary>
public static class RemoteDiffResolver
{
    /// <summary>
    /// Set once the player has chosen local or remote data after signing in.
    /// </summary>
    public static bool userDataSynchroned = false;

    /// <summary>
    /// The signed-in flag is saved only after that choice, so a player still signed in from an
    /// earlier session counts as reconciled after a restart.
    /// </summary>
    public static bool HasUserDataSynchroned()
    {
        return userDataSynchroned || SaveManager.HasSignedIn();
    }
}

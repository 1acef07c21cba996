public static class RemoteDiffResolver
{
    public static bool userDataSynchroned = false;

    /// <summary>
    /// The signed-in flag is saved only once local or remote data has been chosen, so a player still
    /// signed in from an earlier session counts as reconciled after a restart.
    /// </summary>
    public static bool HasUserDataSynchroned()
    {
        return userDataSynchroned || SaveManager.HasSignedIn();
    }
}

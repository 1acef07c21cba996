/// <summary>
/// Called when a screen transition has finished; MenuSystem chains several with += so they run in
/// the order added.
/// </summary>
public delegate void Callback();

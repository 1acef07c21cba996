/// <summary>
/// Takes nothing and returns nothing, so any void() method or lambda fits.
/// </summary>
public delegate void Callback();

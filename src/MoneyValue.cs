using UnityEngine;

/// <summary>
/// Coin and diamond amounts, serializable so Unity can show and save them.
/// </summary>
[System.Serializable]
public class MoneyValue : System.IEquatable<MoneyValue>
{
    public int coin = 0;
    public int diamond = 0;

    /// <summary>
    /// returns MoneyValue with assigned values
    /// </summary>
    /// <param name="coin"></param>
    /// <param name="diamond"></param>    
    public MoneyValue(int coin, int diamond)
    {
        this.coin = coin;
        this.diamond = diamond;
    }

    /// <summary>
    /// Compares the two amounts; other must not be null. GetHashCode is not overridden, so hashed
    /// collections do not use this equality.
    /// </summary>
    public bool Equals(MoneyValue other)
    {
        if ((coin == other.coin) && (diamond == other.diamond))
            return true;

        return false;
    }
}

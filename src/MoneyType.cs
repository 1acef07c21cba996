/// <summary>
/// The two currencies; the name is used as the currency name in analytics.
/// </summary>
public enum MoneyType
{
    Coin,
    Diamond
}

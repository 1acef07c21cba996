/// <summary>
/// Currency kinds; their ToString names label currencies in analytics logs.
/// </summary>
public enum MoneyType
{
    Coin,
    Diamond
}

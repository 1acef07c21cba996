/*
 * One currency type and the amount an achievement pays out.
 */
using Sirenix.OdinInspector;
using System;

[Serializable]
public class Reward
{
    [HorizontalGroup()]
    [HideLabel]
    public MoneyType type;

    [HorizontalGroup()]
    public int amount;
}

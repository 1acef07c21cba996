/// <summary>
/// The name is the slot's key in UpgradeInfo.UpgradeValues. None marks a food rather than a slot.
/// </summary>
public enum SlotType
{
    None = 0,
    OneTapCell,
    Customer,
    Plate,
    Plate_1,
    PlateSlot_0,
    Cooker_0,
    TapBoard_0,
    Fryer
}

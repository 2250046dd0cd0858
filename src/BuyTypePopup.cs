/// <summary>
/// Which kind of option the buy popup sells.
/// </summary>
public enum BuyTypePopup
{
    Part,
    Wheel,
    Color
}

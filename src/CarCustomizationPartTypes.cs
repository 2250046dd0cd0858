/// <summary>
/// What a customizable piece of a car is. The shop's part names and the garage camera's view points
/// follow it.
/// </summary>
public enum CarCustomizationPartTypes
{
    Wheel,
    Spoiler,
    Bumper,
    Hood
}

using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// A player car and its options: several parts can be in use at once, one wheel set and one colour.
/// An option's object is shown while it is in use or previewed.
/// </summary>
public class CarCustomizable : MonoBehaviour
{
    public bool locked;
    public float priceFactor = 1;
    public CarCustomizablePart[] parts;
    public CarCustomizableWheels[] wheels;
    public CarCustomizableColors[] colors;

    public void BuyCar()
    {
        locked = false;
    }

    public void BuyUpgrade(int index)
    {
        parts[index].locked = false;
    }

    public void SetupUpgrade(int index, bool on)
    {
        parts[index].SetActive(on);
    }

    public void CancelAllNotApplyPart()
    {
        foreach (CarCustomizablePart part in parts)
            part.SetActive(part.active);
    }

    /// <summary>
    /// Set 0 is the stock set and is open; the others are locked. None is in use.
    /// </summary>
    public void InitWheels()
    {
        for (int i = 0; i < wheels.Length; i++)
        {
            wheels[i].locked = i != 0;
            wheels[i].active = false;
        }
    }

    public void BuyWhell(int index)
    {
        wheels[index].locked = false;
    }

    public void SetupWheels(int index)
    {
        for (int i = 0; i < wheels.Length; i++)
            wheels[i].active = i == index;
        CancelAllNotApplyWheel();
    }

    public void PreviewWheels(int index)
    {
        for (int i = 0; i < wheels.Length; i++)
            wheels[i].gameObject.SetActive(i == index);
    }

    public void CancelAllNotApplyWheel()
    {
        foreach (CarCustomizableWheels wheel in wheels)
            wheel.gameObject.SetActive(wheel.active);
    }

    /// <summary>
    /// Colour 0 is the stock colour and is open; the others are locked. None is in use.
    /// </summary>
    public void InitColors()
    {
        for (int i = 0; i < colors.Length; i++)
        {
            colors[i].locked = i != 0;
            colors[i].active = false;
        }
    }

    public void BuyColor(int index)
    {
        colors[index].locked = false;
    }

    public void SetupColor(int index)
    {
        for (int i = 0; i < colors.Length; i++)
            colors[i].active = i == index;
        CancelAllNotApplyColor();
    }

    public void PreviewColor(int index)
    {
        for (int i = 0; i < colors.Length; i++)
            colors[i].gameObject.SetActive(i == index);
    }

    public void CancelAllNotApplyColor()
    {
        foreach (CarCustomizableColors color in colors)
            color.gameObject.SetActive(color.active);
    }

    public void CancelAllnNotApplyAll()
    {
        CancelAllNotApplyPart();
        CancelAllNotApplyWheel();
        CancelAllNotApplyColor();
    }

    public List<StatusDetail> GetArrayStatusUpgrades()
    {
        return parts.Select(part => Status(part.locked, part.active)).ToList();
    }

    public List<StatusDetail> GetArrayStatusWheels()
    {
        return wheels.Select(wheel => Status(wheel.locked, wheel.active)).ToList();
    }

    public List<StatusDetail> GetArrayStatusColors()
    {
        return colors.Select(color => Status(color.locked, color.active)).ToList();
    }

    static StatusDetail Status(bool locked, bool active)
    {
        return locked ? StatusDetail.LOCKED : active ? StatusDetail.ACTIVE : StatusDetail.OPEN;
    }

    /// <summary>
    /// Stands the car over its spot at the height of the wheel set in use.
    /// </summary>
    public void UpdateCarVerticalPositionInGarage()
    {
        foreach (CarCustomizableWheels wheel in wheels)
        {
            if (wheel.active)
                transform.position = transform.parent.position + new Vector3(0, wheel.height, 0);
        }
    }
}

/*
 * Acts as a shop item for one wheel set, filled by PlayerCarsManager.OpenWheelPanel. It shows the
 * tire icon and mirrors the wheel's active and locked flags on each OnGUI call. Clicking drops
 * unapplied wheel previews. It then either previews a locked wheel and opens a buy or need-money
 * popup, or fits an owned wheel and saves all cars.
 */
using UnityEngine;
using UnityEngine.Events;
using CyneVik.GameConstructor;

public class UpgradeItemShopWheel : MonoBehaviour
{
    [HideInInspector]
    public CarCustomizableWheels WheelCustomazibleCar;

    [HideInInspector]
    public int IndexWheel;

    [HideInInspector]
    public CarCustomizable Car;

    [HideInInspector]
    public int Price;

    GameObject Image;
    GameObject Active;
    GameObject LockImage;


    void OnGUI()
    {
        Active.SetActive(WheelCustomazibleCar.active);
        LockImage.SetActive(WheelCustomazibleCar.locked);
    }

    // Use this for initialization
    void Start()
    {
        Image = gameObject.transform.Find("Image").gameObject;
        // IndexWheel must be set before Start, since it picks the icon from the GameConstructor's
        // tires.
        Image.GetComponent<UnityEngine.UI.Image>().sprite = SingletonPrefab<CyneVik.GameConstructor.GameConstructor>.Instance.tires[IndexWheel].GetIcon();

        Active = gameObject.transform.Find("Active").gameObject;
        LockImage = gameObject.transform.Find("LockImage").gameObject;

        GetComponent<AnimatedButton>().onClick.AddListener(() =>
        {

            Car.CancelAllNotApplyWheel();
            if (WheelCustomazibleCar.locked)
            {
                Car.PreviewWheels(IndexWheel);
                // Only the stored "playerScore" is checked here; the popup gets the car, type,
                // index and price.
                if (PlayerPrefsX.GetInt("playerScore") >= Price)
                {
                    SingletonPrefab<PopupManager>.Instance.OpenBuyPopupDetail(Car, BuyTypePopup.Wheel, IndexWheel, Price);
                }
                else
                {
                    // Open dialog detail not enought money
                    SingletonPrefab<PopupManager>.Instance.OpenNeedMoneyPopup(Price);
                }
             
            }
            else
            {
                Car.SetupWheels(IndexWheel);
                PlayerCarsManager.Instance.UpdateSaveData();
            }

            
        });
    }
}

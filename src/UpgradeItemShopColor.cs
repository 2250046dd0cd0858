/*
 * Acts as a shop button for one car color. It mirrors the color's active and locked flags onto
 * child images. When clicked, it either previews a locked color and opens a buy or need-money
 * popup, or applies an owned color and saves. PlayerCarsManager.OpenColorPanel fills its fields
 * before Start runs.
 */
using UnityEngine;

public class UpgradeItemShopColor : MonoBehaviour
{
    [HideInInspector]
    public CarCustomizableColors ColorCustomazibleCar;

    [HideInInspector]
    public int IndexColor;

    [HideInInspector]
    public CarCustomizable Car;

    [HideInInspector]
    public int Price;

    GameObject Active;
    GameObject LockImage;

    /// <summary>
    /// OnGUI can run several times a frame, so the icons follow the color's flags as soon as they
    /// change.
    /// </summary>
    void OnGUI()
    {
        Active.SetActive(ColorCustomazibleCar.active);
        LockImage.SetActive(ColorCustomazibleCar.locked);
    }

    // Use this for initialization
    void Start()
    {
        Active = gameObject.transform.Find("Active").gameObject;
        LockImage = gameObject.transform.Find("LockImage").gameObject;

        GetComponent<AnimatedButton>().onClick.AddListener(() =>
        {
            Car.CancelAllNotApplyColor();
            if (ColorCustomazibleCar.locked)
            {
                Car.PreviewColor(IndexColor);
                if (PlayerPrefsX.GetInt("playerScore") >= Price)
                {
                    SingletonPrefab<PopupManager>.Instance.OpenBuyPopupDetail(Car, BuyTypePopup.Color, IndexColor, Price);
                }
                else
                {
                    // Open dialog detail not enought money
                    SingletonPrefab<PopupManager>.Instance.OpenNeedMoneyPopup(Price);
                }

            }
            else
            {
                Car.SetupColor(IndexColor);
                PlayerCarsManager.Instance.UpdateSaveData();
            }


        });
    }
}

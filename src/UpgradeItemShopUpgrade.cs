/*
 * Acts as a shop item for one car part; its toggle and lock icon follow the part's flags, and its
 * description comes from the part type. A click aims the garage camera at that part type and drops
 * unapplied part previews. A locked part is then previewed, and a buy or need-money popup opens
 * depending on the stored "playerScore"; an owned part is switched and saved.
 */
using UnityEngine;
using UnityEngine.UI;

public class UpgradeItemShopUpgrade : MonoBehaviour
{
    [HideInInspector]
    public CarCustomizablePart PartCustomazibleCar;

    [HideInInspector]
    public int IndexPart;

    [HideInInspector]
    public CarCustomizable Car;

    [HideInInspector]
    public int Price;


    GameObject DescriptionPart;
    Toggle Toggle;
    GameObject LockImage;


    void OnGUI()
    {
        Toggle.isOn = PartCustomazibleCar.active;
        LockImage.SetActive(PartCustomazibleCar.locked);
    }


    // Use this for initialization
    void Start()
    {
        DescriptionPart = gameObject.transform.Find("DescriptionPart").gameObject;
        DescriptionPart.GetComponent<Text>().text = CarCustomizablePart.GetTextForShopByType(PartCustomazibleCar.type);
        Toggle = GetComponent<Toggle>();
        LockImage = gameObject.transform.Find("Lock").gameObject;

        GetComponent<TintedButton>().onClick.AddListener(() =>
        {
  
            GarageCameraManager.Instance.Target(PartCustomazibleCar.type);
            Car.CancelAllNotApplyPart();
            if (PartCustomazibleCar.locked)
            {
                PartCustomazibleCar.PreviewPart();

                if (PlayerPrefsX.GetInt("playerScore") >= Price)
                {
                    SingletonPrefab<PopupManager>.Instance.OpenBuyPopupDetail(Car, BuyTypePopup.Part, IndexPart, Price);
                }
                else
                {
                    // Open dialog detail not enought money
                    SingletonPrefab<PopupManager>.Instance.OpenNeedMoneyPopup(Price);
                }
            }
            else
            {
                // Unlike colors and wheels, a click on an owned part flips it on or off, and the
                // change is saved at once.
                PartCustomazibleCar.SetActive(!PartCustomazibleCar.active);
                PlayerCarsManager.Instance.UpdateSaveData();
            }
        });
    }
}

using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The garage's popups, on a prefab in Resources: BuyPopup (Price, Buy, Close) does the purchase that
/// the shop items offer; NeedMoneyPopup (Price, Close) tells the price that the score does not cover.
/// </summary>
public class PopupManager : MonoBehaviour
{
    GameObject buyPopup;
    GameObject needMoneyPopup;
    CarCustomizable car;
    BuyTypePopup type;
    int index;
    int price;

    void Awake()
    {
        buyPopup = transform.Find("BuyPopup").gameObject;
        needMoneyPopup = transform.Find("NeedMoneyPopup").gameObject;
        buyPopup.transform.Find("Buy").GetComponent<Button>().onClick.AddListener(Buy);
        foreach (Transform popup in transform)
            popup.Find("Close").GetComponent<Button>().onClick.AddListener(() => popup.gameObject.SetActive(false));
    }

    public void OpenNeedMoneyPopup(int price)
    {
        needMoneyPopup.transform.Find("Price").GetComponent<Text>().text = price.ToString();
        needMoneyPopup.SetActive(true);
    }

    public void OpenBuyPopupDetail(CarCustomizable car, BuyTypePopup type, int index, int price)
    {
        this.car = car;
        this.type = type;
        this.index = index;
        this.price = price;
        buyPopup.transform.Find("Price").GetComponent<Text>().text = price.ToString();
        buyPopup.SetActive(true);
    }

    /// <summary>
    /// Claims the price, then buys the option, puts it in use and saves.
    /// </summary>
    void Buy()
    {
        buyPopup.SetActive(false);
        if (!ScoreManager.ClaimScore(price))
        {
            OpenNeedMoneyPopup(price);
            return;
        }
        if (type == BuyTypePopup.Part)
        {
            car.BuyUpgrade(index);
            car.SetupUpgrade(index, true);
        }
        else if (type == BuyTypePopup.Wheel)
        {
            car.BuyWhell(index);
            car.SetupWheels(index);
        }
        else
        {
            car.BuyColor(index);
            car.SetupColor(index);
        }
        PlayerCarsManager.Instance.UpdateSaveData();
    }
}

/*
 * Runs the garage showroom. It spawns one instance of each configured player car, shows only the
 * selected one, and handles browsing, buying and the shop panels. Customization state is stored as
 * a JSON list of CarInfo under "carSaveInfo" and read back into carsInfo, which ApplyPartToCar
 * replays onto each car. Start must run CreateCars before LoadInfoCar, because a first-time load
 * saves from the spawned cars. Shop items call Instance.UpdateSaveData after a change, and
 * browsing re-applies the reloaded entries.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;

public class PlayerCarsManager : MonoBehaviour
{
    /// <summary>
    /// Points at the last manager whose Awake ran; shop items call UpdateSaveData through it.
    /// </summary>
    public static PlayerCarsManager Instance;

    /// <summary>
    /// Spawned cars in prefab order; an index here is also the car's index in carsInfo and in
    /// "playerSelectedCar".
    /// </summary>
    List<GameObject> listCarsPlayer;
    public Transform playerCarsParentTransform;
    public GameObject nextCarButton;
    public GameObject prevCarButton;
    public GameObject unlockCarButton;
    public GameObject selectLevelButton;

    [Header("Shop")]
    public GameObject buttonsShop;
    public GameObject upgradeScrollView;
  

    GameObject contentScrollView;
    public GameObject prefabUpgradeItemWheel;
    public GameObject prefabUpgradeItemColor;
    public GameObject prefabUpgradeItemUpgrade;
    int numberSelectedCar;

    // Loaded info of the player's cars.
    [HideInInspector]
    public List<CarInfo> carsInfo;

    void Awake()
    {
        Instance = this;
    }

    void Start()
    {
        // Restores normal time scale; MouseOrbit's idle spin and SmoothDamp use Time.deltaTime,
        // which is zero at a scale of zero.
        Time.timeScale = 1;

        contentScrollView = upgradeScrollView.GetComponent<ScrollRect>().content.gameObject;
        // Defaults to the first car when nothing is stored, and writes the value back so the key
        // exists afterward.
        numberSelectedCar = PlayerPrefsX.HasKey("playerSelectedCar") ? PlayerPrefsX.GetInt("playerSelectedCar") : 0;
        PlayerPrefsX.SetInt("playerSelectedCar", numberSelectedCar);

        CreateCars(playerCarsParentTransform);

        for (int i = 0; i < listCarsPlayer.Count; i++)
        {
            listCarsPlayer[i].SetActive((i == numberSelectedCar));
        }

        // Hides whichever arrow points past an end of the list; otherwise the arrows keep their
        // scene state.
        if (numberSelectedCar == 0)
        {
            prevCarButton.SetActive(false);
        }
        else if (numberSelectedCar == listCarsPlayer.Count - 1)
        {
            nextCarButton.SetActive(false);
        }


        carsInfo = LoadInfoCar();
        // Every car gets its saved entry, because a save writes all cars from their current state.
        for (int i = 0; i < listCarsPlayer.Count; i++)
        {
            ApplyPartToCar(listCarsPlayer[i].GetComponent<CarCustomizable>(), carsInfo, i);
        }
        listCarsPlayer[numberSelectedCar].GetComponent<CarCustomizable>().UpdateCarVerticalPositionInGarage();

        CheckUnlockedCar();
        Camera.main.GetComponent<MouseOrbit>().ResetTarget();
    }

    /// <summary>
    /// Spawns each of the GameConstructor's playerCars at the parent's position and rotation,
    /// parents it there, and fills listCarsPlayer in that order.
    /// </summary>
    void CreateCars(Transform parentGameObjectTransform)
    {
        listCarsPlayer = new List<GameObject>(SingletonPrefab<CyneVik.GameConstructor.GameConstructor>.Instance.playerCars.Length);
        for (int i = 0; i < SingletonPrefab<CyneVik.GameConstructor.GameConstructor>.Instance.playerCars.Length; i++)
        {
            var g = Instantiate(SingletonPrefab<CyneVik.GameConstructor.GameConstructor>.Instance.playerCars[i], parentGameObjectTransform.position, parentGameObjectTransform.rotation);
            g.transform.parent = parentGameObjectTransform;
            listCarsPlayer.Add(g);
        }
    }

    public void OpenUpgradePanel()
    {
        // Drops previewed but unapplied parts first, so the panel opens on the car's applied
        // state.
        listCarsPlayer[numberSelectedCar].GetComponent<CarCustomizable>().CancelAllNotApplyPart();
        upgradeScrollView.SetActive(true);
        foreach (Transform child in contentScrollView.transform)
        {
            Destroy(child.gameObject);
        }

        CarCustomizable car = listCarsPlayer[numberSelectedCar].GetComponent<CarCustomizable>();
    

        for (int i = 0; i < car.parts.Length; i++)
        {
            // Fields are set right after Instantiate, before the item's Start runs and reads them;
            // each price comes from the part type scaled by priceFactor.
            GameObject upgradeItem = Instantiate(prefabUpgradeItemUpgrade);
            upgradeItem.GetComponent<UpgradeItemShopUpgrade>().PartCustomazibleCar = car.parts[i];
            upgradeItem.GetComponent<UpgradeItemShopUpgrade>().Car = car;
            upgradeItem.GetComponent<UpgradeItemShopUpgrade>().IndexPart= i;
            upgradeItem.GetComponent<UpgradeItemShopUpgrade>().Price = SingletonPrefab<CyneVik.GameConstructor.GameConstructor>.Instance.GetCarPartPrice(car.parts[i].type, car.priceFactor);
            upgradeItem.transform.SetParent(contentScrollView.transform, false);
        }

       
    }


    public void OpenWheelPanel()
    {
        listCarsPlayer[numberSelectedCar].GetComponent<CarCustomizable>().CancelAllNotApplyWheel();
        upgradeScrollView.SetActive(true);
        foreach (Transform child in contentScrollView.transform)
        {
            Destroy(child.gameObject);
        }

        CarCustomizable car = listCarsPlayer[numberSelectedCar].GetComponent<CarCustomizable>();
        
        // Items are counted from the GameConstructor's tires but take car.wheels[i], so each tire
        // index must also exist on the car.
        for (int i = 0; i < SingletonPrefab<CyneVik.GameConstructor.GameConstructor>.Instance.tires.Length; i++)
        {
            GameObject upgradeItem = Instantiate(prefabUpgradeItemWheel);
            upgradeItem.GetComponent<UpgradeItemShopWheel>().WheelCustomazibleCar = car.wheels[i];
            upgradeItem.GetComponent<UpgradeItemShopWheel>().Car = car;
            upgradeItem.GetComponent<UpgradeItemShopWheel>().IndexWheel = i;
            upgradeItem.GetComponent<UpgradeItemShopWheel>().Price = SingletonPrefab<CyneVik.GameConstructor.GameConstructor>.Instance.GetWheelPrice(i, car.priceFactor);
            upgradeItem.transform.SetParent(contentScrollView.transform, false);
        }

        GarageCameraManager.Instance.Target(CarCustomizationPartTypes.Wheel);
    }


    public void OpenColorPanel()
    {
        listCarsPlayer[numberSelectedCar].GetComponent<CarCustomizable>().CancelAllNotApplyColor();
        upgradeScrollView.SetActive(true);
        foreach (Transform child in contentScrollView.transform)
        {
            Destroy(child.gameObject);
        }

        CarCustomizable car = listCarsPlayer[numberSelectedCar].GetComponent<CarCustomizable>();


        // Each swatch is tinted from carColors at the same index as car.colors[i], so the two
        // lists line up by index; every color costs the same.
        for (int i = 0; i < car.colors.Length; i++)
        {
            GameObject upgradeItem = Instantiate(prefabUpgradeItemColor);
            upgradeItem.GetComponent<UpgradeItemShopColor>().ColorCustomazibleCar = car.colors[i];
            upgradeItem.GetComponent<UpgradeItemShopColor>().Car = car;
            upgradeItem.GetComponent<UpgradeItemShopColor>().IndexColor = i;
            upgradeItem.GetComponent<UpgradeItemShopColor>().Price = SingletonPrefab<CyneVik.GameConstructor.GameConstructor>.Instance.GetColorPrice(car.priceFactor);
            upgradeItem.transform.FindChild("Image").GetComponent<Image>().color = SingletonPrefab<CyneVik.GameConstructor.GameConstructor>.Instance.carColors[i];
            upgradeItem.transform.SetParent(contentScrollView.transform, false);
        }

        GarageCameraManager.Instance.Disable();
    }
   

    /// <summary>
    /// Charges through ScoreManager.ClaimScore; on success the car is bought, all cars are saved
    /// and reloaded, and the buttons refreshed, otherwise the need-money popup shows the price.
    /// </summary>
    public void BuyCar(int indexCar)
    {
        CarCustomizable car = listCarsPlayer[indexCar].GetComponent<CarCustomizable>();
        int price = SingletonPrefab<CyneVik.GameConstructor.GameConstructor>.Instance.GetCarPrice(numberSelectedCar, car.priceFactor);

        if (ScoreManager.ClaimScore(price))
        {
            car.BuyCar();
            UpdateSaveData();
            CheckUnlockedCar();
        }
        else
        {
            SingletonPrefab<PopupManager>.Instance.OpenNeedMoneyPopup(price);
        }
    }

    /// <summary>
    /// A locked car shows only the unlock button; an owned one shows level select and the shop
    /// buttons, and the shop toggles are cleared either way.
    /// </summary>
    public void CheckUnlockedCar()
    {
        if (listCarsPlayer[numberSelectedCar].GetComponent<CarCustomizable>().locked)
        {
            // Removing listeners first leaves one handler, so a click triggers one purchase; the
            // handler reads numberSelectedCar when clicked, not when added.
            unlockCarButton.GetComponent<AnimatedButton>().onClick.RemoveAllListeners();
            unlockCarButton.GetComponent<AnimatedButton>().onClick.AddListener(() =>
            {
                unlockCarButton.GetComponent<AudioSource>().Play();
                BuyCar(numberSelectedCar);
            });

            unlockCarButton.SetActive(true);
            selectLevelButton.SetActive(false);
            buttonsShop.SetActive(false);
        }
        else
        {
                unlockCarButton.SetActive(false);
                selectLevelButton.SetActive(true);
                buttonsShop.SetActive(true);
        }

        buttonsShop.GetComponent<ToggleGroup>().SetAllTogglesOff();
    }

    public void NextCar()
    {
        PrevNextCar(1);
    }

    public void PrevCar()
    {
        PrevNextCar(-1);
    }

    /// <summary>
    /// Clamp keeps the selection in range: with 3 cars, +1 from index 2 gives 3, clamped back to 2,
    /// so the same car is hidden and shown again.
    /// </summary>
    private void PrevNextCar(int dif)
    {
        listCarsPlayer[numberSelectedCar].SetActive(false);

        numberSelectedCar += dif;
        numberSelectedCar = Mathf.Clamp(numberSelectedCar, 0, listCarsPlayer.Count - 1);

        if (numberSelectedCar == 0)
        {
            prevCarButton.SetActive(false);
        }
        else
        {
            prevCarButton.SetActive(true);
        }

        if (numberSelectedCar == listCarsPlayer.Count - 1)
        {
            nextCarButton.SetActive(false);
        }
        else
        {
            nextCarButton.SetActive(true);
        }


        listCarsPlayer[numberSelectedCar].SetActive(true);
        PlayerPrefsX.SetInt("playerSelectedCar", numberSelectedCar);
        ApplyPartToCar(listCarsPlayer[numberSelectedCar].GetComponent<CarCustomizable>(), carsInfo, numberSelectedCar);
        listCarsPlayer[numberSelectedCar].GetComponent<CarCustomizable>().UpdateCarVerticalPositionInGarage();
        Camera.main.GetComponent<MouseOrbit>().ResetTarget();

        // The shop closes before the button check, so a panel from the previous car never stays
        // open over the new one.
        CloseShopPanel();
        CheckUnlockedCar();
    }

    public void HidePrevNextCarButton()
    {
        nextCarButton.SetActive(false);
        prevCarButton.SetActive(false);
    }

    public void ShowPrevNextCarButton()
    {
        nextCarButton.SetActive(true);
        prevCarButton.SetActive(true);
    }

    

    

    public void CloseShopPanel()
    {
        GarageCameraManager.Instance.Disable();

        listCarsPlayer[numberSelectedCar].GetComponent<CarCustomizable>().CancelAllnNotApplyAll();
        upgradeScrollView.SetActive(false); 
        foreach (Transform child in contentScrollView.transform)
        {
            Destroy(child.gameObject);
        }   
    }


    /// <summary>
    /// Reloads right after saving so later ApplyPartToCar calls use the state just written.
    /// </summary>
    public void UpdateSaveData()
    {
            SaveInfoCar();
            carsInfo = LoadInfoCar();
    }

    /// <summary>
    /// Writes one CarInfo per spawned car as indented JSON under "carSaveInfo". The local list
    /// shadows the field, which changes only through LoadInfoCar.
    /// </summary>
    public void SaveInfoCar()
    {
        List<CarInfo> carsInfo = new List<CarInfo>();

        for (int i = 0; i < listCarsPlayer.Count; i++)
        {
            var car = listCarsPlayer[i].GetComponent<CarCustomizable>();
            // The first car is always saved as unlocked, whatever its locked flag says.
            carsInfo.Add(new CarInfo {
                numberCar = i,
                lockedCar = (i!=0) && car.locked,
                statusPart = car.GetArrayStatusUpgrades(),
                statusWhell = car.GetArrayStatusWheels(),
                statusColor = car.GetArrayStatusColors()
            });
        }
        // PreserveReferencesHandling.All adds $id metadata to each object and list in the JSON.
        JsonSerializerSettings setting = new JsonSerializerSettings()
        {
            PreserveReferencesHandling = PreserveReferencesHandling.All,
            ReferenceLoopHandling = ReferenceLoopHandling.Serialize
        };
        string strSave = JsonConvert.SerializeObject(carsInfo,Formatting.Indented, setting);
        PlayerPrefsX.SetString("carSaveInfo", strSave);
    }

    /// <summary>
    /// With no save yet it writes one from the spawned cars before reading, so listCarsPlayer must
    /// already be filled.
    /// </summary>
    public List<CarInfo> LoadInfoCar()
    {
        if (!PlayerPrefsX.HasKey("carSaveInfo")){
            SaveInfoCar();
        }
        return JsonConvert.DeserializeObject<List<CarInfo>>(PlayerPrefsX.GetString("carSaveInfo"));
    }




    /// <summary>
    /// Replays one saved entry onto a car: colors and wheels are reset, OPEN and ACTIVE entries are
    /// bought, and ACTIVE ones set up. carsInfo must hold an entry at indexCar; a null list leaves
    /// the car untouched.
    /// </summary>
    public static void ApplyPartToCar(CarCustomizable car, List<CarInfo> carsInfo, int indexCar)
    {
        if(carsInfo == null)
        {
            return;
        }
        

        car.InitWheels();
        car.InitColors();

        car.locked = carsInfo[indexCar].lockedCar;
        bool find = false;
        // Colors are scanned from the end, so the lowest ACTIVE index is set up last: for [OPEN,
        // ACTIVE, ACTIVE] it buys 0, 1 and 2 and calls SetupColor for 2, then 1.
        for (int i = carsInfo[indexCar].statusColor.Count - 1; i >= 0; i--)
        {
            if (carsInfo[indexCar].statusColor[i] == StatusDetail.ACTIVE)
            {
                car.BuyColor(i);
                car.SetupColor(i);
                find = true;
            }
            else if (carsInfo[indexCar].statusColor[i] == StatusDetail.OPEN)
            {
                car.BuyColor(i);
            }
        }
        if (!find)
        {
            car.SetupColor(0);
        }

        find = false;
        // Wheels use the same backward scan and fall back to wheel 0.
        for (int i = carsInfo[indexCar].statusWhell.Count - 1; i >= 0; i--)
        {
            if (carsInfo[indexCar].statusWhell[i] == StatusDetail.ACTIVE)
            {
                car.BuyWhell(i);
                car.SetupWheels(i);
                find = true;
            }
            else if (carsInfo[indexCar].statusWhell[i] == StatusDetail.OPEN)
            {
                car.BuyWhell(i);
            }
        }
        if (!find)
        {
            car.SetupWheels(0);
        }


        // Parts are scanned forward and may be on together: ACTIVE parts are set up on, OPEN ones
        // bought but set up off.
        for (int i = 0; i < carsInfo[indexCar].statusPart.Count; i++)
        {
            if (carsInfo[indexCar].statusPart[i] == StatusDetail.ACTIVE)
            {
                car.BuyUpgrade(i);
                car.SetupUpgrade(i, true);
            }
            else if (carsInfo[indexCar].statusPart[i] == StatusDetail.OPEN)
            {
                car.BuyUpgrade(i);
                car.SetupUpgrade(i, false);
            }
        } 
    }
}

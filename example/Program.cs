// The start does the Unity host's part: it builds the garage or the road as its scene would hold it,
// runs the frames, passes typed commands on, and prints in place of the renderer.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using CyneVik.GameConstructor;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public static class Program
{
    // How many words each command takes after its name.
    static Dictionary<string, int> commands = new Dictionary<string, int> { { "show", 0 }, { "tap", 1 }, { "wait", 1 }, { "enter", 1 }, { "exit", 1 }, { "drag", 2 }, { "send", 2 } };

    /// <summary>
    /// The first argument chooses the scene: exactly "road" builds the road, and any other argument
    /// or none builds the garage.
    /// </summary>
    public static void Main(string[] args)
    {
        if (args.Length > 0 && args[0] == "road")
            Road();
        else
            Garage();
        // ReadLine gives null at the end of input, which ends the program; every line before that,
        // blank ones included, goes to Command.
        for (string line = Console.ReadLine(); line != null; line = Console.ReadLine())
            Command(line);
    }

    /// <summary>
    /// Every prefab goes into Resources before the scene is loaded. The manager objects are named
    /// after their types, so a lookup by type name, as SingletonPrefab&lt;T&gt; does, finds them.
    /// </summary>
    public static void Garage()
    {
        Host.Clear();
        GameConstructor constructor = New("GameConstructor").AddComponent<GameConstructor>();
        constructor.playerCars = new GameObject[] { Car(0), Car(1), Car(2) };
        constructor.tires = new Tire[3];
        for (int i = 0; i < 3; i++)
            constructor.tires[i] = new Tire { icon = new Sprite { name = "Tire " + i } };
        constructor.carColors = new Color[] { new Color(1, 1, 1), new Color(1, 0, 0), new Color(0, 0, 1) };
        // Prices are scaled by each car's priceFactor and truncated: car 1 (factor 1.5) costs
        // (int)(1000 * 1.5) = 1500, and car 2 (factor 2) costs 4000.
        constructor.carPrices = new int[] { 0, 1000, 2000 };
        // Indexed by CarCustomizationPartTypes, so Wheel's entry is 0, and a Spoiler on car 1
        // costs (int)(300 * 1.5) = 450.
        constructor.partPrices = new int[] { 0, 300, 200, 250 };
        // One price a tire, by the wheel set's index; the stock set 0 costs nothing.
        constructor.wheelPrices = new int[] { 0, 150, 300 };
        constructor.colorPrice = 100;
        Resources.Add(constructor.gameObject);

        GameObject popups = New("PopupManager");
        popups.AddComponent<PopupManager>();
        // The child names are the ones PopupManager's Awake looks up: each popup needs Price and
        // Close, and only BuyPopup needs a Buy button.
        foreach (string name in new string[] { "BuyPopup", "NeedMoneyPopup" })
        {
            GameObject popup = New(name, popups);
            New("Price", popup).AddComponent<Text>();
            if (name == "BuyPopup")
                New("Buy", popup).AddComponent<Button>();
            New("Close", popup).AddComponent<Button>();
            // Both popups start hidden; opening one sets its Price text and shows it.
            popup.SetActive(false);
        }
        Resources.Add(popups);

        GameObject spot = New("CarSpot");
        GameObject camera = New("Main Camera");
        // Camera.main only returns an enabled camera on an active object tagged MainCamera, so
        // without this tag it gives null.
        camera.tag = "MainCamera";
        camera.transform.rotation = Quaternion.Euler(20, 0, 0);
        camera.AddComponent<Camera>();
        camera.AddComponent<MouseOrbit>().defaultTarget = spot.transform;
        GarageCameraManager views = camera.AddComponent<GarageCameraManager>();
        // There is one view point per CarCustomizationPartTypes value, in enum order, because
        // GarageCameraManager.Target indexes this array by the type's number; Wheel (0) sits at
        // (3, 1, -3) and Hood (3) at (3, 1, 3).
        views.viewPoints = new Transform[4];
        for (int i = 0; i < 4; i++)
        {
            views.viewPoints[i] = New("View " + (CarCustomizationPartTypes)i).transform;
            views.viewPoints[i].position = new Vector3(3, 1, 2 * i - 3);
            views.viewPoints[i].rotation = Quaternion.Euler(10, -90, 0);
        }

        PlayerCarsManager manager = New("PlayerCarsManager").AddComponent<PlayerCarsManager>();
        // CarCustomizable.UpdateCarVerticalPositionInGarage measures from a car's parent, so a car
        // needs a parent such as this spot before it is called.
        manager.playerCarsParentTransform = spot.transform;
        GameObject canvas = New("Canvas");
        manager.nextCarButton = NewButton<Button>("Next", canvas, manager.NextCar);
        manager.prevCarButton = NewButton<Button>("Prev", canvas, manager.PrevCar);
        // Unlock gets no click listener here, only a sound source.
        manager.unlockCarButton = NewButton<AnimatedButton>("Unlock", canvas);
        manager.unlockCarButton.AddComponent<AudioSource>();
        // It leads to a level scene that this project does not hold.
        manager.selectLevelButton = NewButton<Button>("SelectLevel", canvas);
        GameObject shop = manager.buttonsShop = New("Shop", canvas);
        ToggleGroup tabs = shop.AddComponent<ToggleGroup>();
        // A tap flips the tab's Toggle in the shared group and then runs its listeners in order:
        // the Prev and Next buttons are hidden first, then the panel opens.
        NewButton<Button>("Upgrades", shop, manager.HidePrevNextCarButton, manager.OpenUpgradePanel).AddComponent<Toggle>().group = tabs;
        NewButton<Button>("Wheels", shop, manager.HidePrevNextCarButton, manager.OpenWheelPanel).AddComponent<Toggle>().group = tabs;
        NewButton<Button>("Colors", shop, manager.HidePrevNextCarButton, manager.OpenColorPanel).AddComponent<Toggle>().group = tabs;
        GameObject scroll = manager.upgradeScrollView = New("ScrollView", canvas);
        scroll.AddComponent<ScrollRect>().content = New("Content", scroll).transform;
        // Closing runs the tab's two steps in reverse: first the panel closes, then the Prev and
        // Next buttons come back.
        NewButton<Button>("Close", scroll, manager.CloseShopPanel, manager.ShowPrevNextCarButton);
        scroll.SetActive(false);

        GameObject item = NewButton<TintedButton>("UpgradeItemUpgrade");
        item.AddComponent<Toggle>();
        item.AddComponent<UpgradeItemShopUpgrade>();
        New("DescriptionPart", item).AddComponent<Text>();
        New("Lock", item).AddComponent<Image>();
        // Resources.Add marks each item prefab as an asset, so the prefab itself is never woken or
        // updated.
        manager.prefabUpgradeItemUpgrade = Resources.Add(item);
        manager.prefabUpgradeItemWheel = Item<UpgradeItemShopWheel>("UpgradeItemWheel");
        manager.prefabUpgradeItemColor = Item<UpgradeItemShopColor>("UpgradeItemColor");
        Host.Load();
        Host.Frame();
    }

    /// <summary>
    /// Car 0 is free; each car has a part of each type, a wheel set a tire and a body a colour.
    /// </summary>
    static GameObject Car(int index)
    {
        CarCustomizable car = New("Car " + index).AddComponent<CarCustomizable>();
        // Only car 0 starts unlocked, and priceFactor rises by 0.5 a car: 1, 1.5 and 2.
        car.locked = index != 0;
        car.priceFactor = 1 + index * 0.5f;
        car.parts = new CarCustomizablePart[3];
        car.wheels = new CarCustomizableWheels[3];
        car.colors = new CarCustomizableColors[3];
        for (int i = 0; i < 3; i++)
        {
            // Parts take types i + 1 (Spoiler, Bumper and Hood), since wheels are a list of their
            // own. Each part starts hidden, out of use and, by its default, locked.
            car.parts[i] = New(((CarCustomizationPartTypes)(i + 1)).ToString(), car.gameObject).AddComponent<CarCustomizablePart>();
            car.parts[i].type = (CarCustomizationPartTypes)(i + 1);
            car.parts[i].gameObject.SetActive(false);
            car.wheels[i] = New("Wheels " + i, car.gameObject).AddComponent<CarCustomizableWheels>();
            // Set heights are 0.3, 0.4 and 0.5, so the car stands higher on later sets.
            car.wheels[i].height = 0.3f + 0.1f * i;
            car.colors[i] = New("Body " + i, car.gameObject).AddComponent<CarCustomizableColors>();
        }
        // Init must come before Setup, because Init clears every active flag; called after, it
        // would leave no wheel set or colour in use. Setup then puts set 0 and colour 0 in use and
        // shows only their objects.
        car.InitWheels();
        car.InitColors();
        car.SetupWheels(0);
        car.SetupColor(0);
        // The car is stored as a prefab under its name, for example Car 1.
        return Resources.Add(car.gameObject);
    }

    /// <summary>
    /// A wheel or colour shop item is an AnimatedButton that carries the item script T and three
    /// Image children named Image, Active and LockImage.
    /// </summary>
    static GameObject Item<T>(string name) where T : Component, new()
    {
        GameObject item = NewButton<AnimatedButton>(name);
        item.AddComponent<T>();
        foreach (string child in new string[] { "Image", "Active", "LockImage" })
            New(child, item).AddComponent<Image>();
        return Resources.Add(item);
    }

    public static void Road()
    {
        Host.Clear();
        New("GameplayScript").AddComponent<GameplayScript>();
        GameObject player = New("Player");
        player.tag = "Player";
        player.AddComponent<Collider>();
        for (int i = 1; i <= 2; i++)
        {
            GameObject car = New("Car" + i);
            // Car1 starts at (-2, 0, 20) and Car2 at (2, 0, 40).
            car.transform.position = new Vector3(4 * i - 6, 0, 20 * i);
            // With gravity off, the physics step adds no downward speed to the car.
            car.AddComponent<Rigidbody>().useGravity = false;
            car.AddComponent<Collider>();
            // CurrentVelocity is 10 along z for Car1 and 15 for Car2.
            car.AddComponent<CarTraffic>().CurrentVelocity = new Vector3(0, 0, 5 + 5 * i);
        }
        Host.Load();
        Host.Frame();
    }

    static GameObject New(string name, GameObject parent = null)
    {
        GameObject obj = new GameObject(name);
        if (parent != null)
            obj.transform.SetParent(parent.transform, false);
        return obj;
    }

    /// <summary>
    /// A button wired to the calls, as the scene's inspector would wire it.
    /// </summary>
    static GameObject NewButton<T>(string name, GameObject parent = null, params UnityAction[] calls) where T : Button, new()
    {
        T button = New(name, parent).AddComponent<T>();
        foreach (UnityAction call in calls)
            button.onClick.AddListener(call);
        return button.gameObject;
    }

    /// <summary>
    /// The n-th active object of that name, counting from 1.
    /// </summary>
    public static GameObject Find(string name, int n = 1)
    {
        // Only objects active in the hierarchy count, in Host.objects order. For example, n = 2
        // skips the first match, n of 1 or less gives the first, and an n past the last match
        // prints a note and gives null.
        GameObject found = Host.objects.Where(obj => obj.name == name && obj.activeInHierarchy).Skip(n - 1).FirstOrDefault();
        if (found == null)
            Console.WriteLine("no active object " + name);
        return found;
    }

    public static void Command(string line)
    {
        // A run of spaces counts as one separator, so a blank line gives no words and is reported
        // as unknown.
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        int count;
        // The table's count is a minimum: extra words are accepted, and for show, drag and wait
        // they are parsed as numbers.
        if (words.Length == 0 || !commands.TryGetValue(words[0], out count) || words.Length <= count)
        {
            Console.WriteLine("unknown command: " + line);
            return;
        }
        try
        {
            // tap, enter, exit and send name an object in word 1.
            bool named = words[0] != "show" && words[0] != "drag" && words[0] != "wait";
            // Numbers start at word 2 for tap (its optional occurrence count) and at word 1 for
            // show, drag and wait; enter, exit and send parse none. For example, "tap Close 2"
            // looks up the second active Close, and "drag 5 -3" sets the axes to 5 and -3. The
            // invariant culture makes the dot the decimal separator.
            float[] numbers = words.Skip(words[0] == "tap" ? 2 : named ? words.Length : 1).Select(word => float.Parse(word, CultureInfo.InvariantCulture)).ToArray();
            // The occurrence count is truncated, so 2.7 finds the second match.
            GameObject target = named ? Find(words[1], numbers.Length > 0 ? (int)numbers[0] : 1) : null;
            if (words[0] == "tap" && target != null)
            {
                // As the event system clicks: a toggle flips, and the button's listeners run.
                if (target.GetComponent<Toggle>() != null)
                    target.GetComponent<Toggle>().isOn = !target.GetComponent<Toggle>().isOn;
                if (target.GetComponent<Button>() != null)
                    target.GetComponent<Button>().onClick.Invoke();
                Host.Frame();
            }
            else if (words[0] == "drag")
            {
                // The touch lasts one frame and is then cleared, while the Mouse X and Mouse Y
                // axes keep their values for later frames.
                Input.touches = new Touch[] { new Touch { phase = TouchPhase.Moved } };
                Input.axes["Mouse X"] = numbers[0];
                Input.axes["Mouse Y"] = numbers[1];
                Host.Frame();
                Input.touches = new Touch[0];
            }
            else if (words[0] == "wait")
            {
                // The seconds are divided by the frame time and rounded to a whole number of
                // frames; a wait under half a frame, or a negative one, runs no frame.
                for (int frames = (int)Math.Round(numbers[0] / Host.frameTime); frames > 0; frames--)
                    Host.Frame();
            }
            else if (words[0] == "show")
            {
                // playerScore reads as 0 until it has been saved.
                Console.WriteLine("playerScore " + PlayerPrefs.GetInt("playerScore"));
                // Only active root objects start the walk, and ToArray takes a copy of the list
                // before printing.
                foreach (GameObject obj in Host.objects.Where(obj => obj.transform.parent == null && obj.activeInHierarchy).ToArray())
                    Show(obj, "");
            }
            else if (words[0] == "send" && target != null)
                target.SendMessage(words[2]);
            else if (target != null)
                // The player's collider enters or leaves the target's trigger, as physics reports it.
                target.SendMessage(words[0] == "enter" ? "OnTriggerEnter" : "OnTriggerExit", Find("Player").GetComponent<Collider>());
        }
        catch (FormatException)
        {
            // Only a number that fails to parse is caught here: the command is dropped with a
            // note, and input goes on.
            Console.WriteLine("not a number in: " + line);
        }
    }

    /// <summary>
    /// Prints one line per object and adds only the details its components give: text, toggle
    /// state, image colour and sprite, placement for cameras and rigidbodies, velocity, and the
    /// combo state.
    /// </summary>
    static void Show(GameObject obj, string indent)
    {
        Text text = obj.GetComponent<Text>();
        Toggle toggle = obj.GetComponent<Toggle>();
        Image image = obj.GetComponent<Image>();
        Rigidbody body = obj.GetComponent<Rigidbody>();
        GameplayScript gameplay = obj.GetComponent<GameplayScript>();
        Console.WriteLine(indent + obj.name + (text != null ? " text \"" + text.text + "\"" : "") + (toggle != null ? (toggle.isOn ? " on" : " off") : "")
            + (image != null ? " " + image.color + " " + (image.sprite ? image.sprite.name : "") : "")
            + (obj.GetComponent<Camera>() != null || body != null ? " at " + obj.transform.position + " angles " + obj.transform.eulerAngles : "")
            + (body != null ? " velocity " + body.velocity : "")
            + (gameplay != null ? " currentCombo " + gameplay.currentCombo + " timeLastCombo " + gameplay.timeLastCombo.ToString(CultureInfo.InvariantCulture) : ""));
        foreach (Transform child in obj.transform)
        {
            // activeSelf is enough here, since Show is only reached for objects whose parents are
            // all active.
            if (child.gameObject.activeSelf)
                Show(child.gameObject, indent + "  ");
        }
    }
}

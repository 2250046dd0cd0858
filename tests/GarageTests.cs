/*
 * Drives the garage through typed taps: browsing and unlocking cars; previewing, buying and
 * switching parts, wheels and colours; dropping unbought previews on Close; restoring from the
 * save; and how ApplyPartToCar resolves statuses. Each test except the last starts from cleared
 * preferences with a chosen score.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static StatusDetail;

public class GarageTests
{
    [Fact]
    public void FirstStartShowsCarZeroAndSavesTheOthersLocked()
    {
        Play.Garage(0);
        Play.Shown(true, "Car 0(Clone)", "Shop");
        Play.Shown(false, "Car 1(Clone)", "Prev", "Unlock");
        // The save holds one entry per car, three here, and only car 0 starts unlocked.
        Assert.Equal(new[] { false, true, true }, Play.Saved().Select(car => car.lockedCar));
    }

    [Fact]
    public void NextAndPrevBrowseTheCars()
    {
        Play.Garage(0);
        Play.Run("tap Next");
        Play.Shown(true, "Car 1(Clone)", "Unlock");
        Play.Shown(false, "Shop");
        Play.Run("tap Next");
        // On the last car, Next is hidden.
        Play.Shown(false, "Next");
        Play.Run("tap Prev");
        Play.Shown(true, "Car 1(Clone)");
    }

    [Fact]
    public void UnlockBuysTheCarOnlyWhenTheScoreCoversIt()
    {
        Play.Garage(1000);
        // Car 1 costs 1500, so with 1000 the tap leaves both score and lock as they were. At 2000
        // it charges 1500 and leaves 500.
        Play.Run("tap Next", "tap Unlock");
        Assert.Equal("1500", Play.All<Text>("Price").Single().text);
        Assert.Equal(1000, PlayerPrefs.GetInt("playerScore"));
        PlayerPrefs.SetInt("playerScore", 2000);
        Play.Run("tap Unlock");
        Play.Shown(false, "Unlock");
        Assert.Equal(500, PlayerPrefs.GetInt("playerScore"));
        Assert.False(Play.Saved()[1].lockedCar);
    }

    [Fact]
    public void PartsArePreviewedBoughtAndSwitchedOnAndOff()
    {
        Play.Garage(250);
        Play.Run("tap Upgrades", "tap UpgradeItemUpgrade(Clone)");
        Assert.Equal(new[] { "Spoiler", "Bumper", "Hood" }, Play.All<Text>("DescriptionPart").Select(text => text.text));
        Play.Shown(true, "Spoiler");
        Assert.Equal("300", Play.All<Text>("Price").Single().text);
        // The spoiler costs 300, more than the 250 held, so the bumper is bought instead. The
        // score falls to 50, which means the bumper costs 200.
        Play.Run("tap UpgradeItemUpgrade(Clone) 2", "tap Buy");
        Play.Shown(false, "Spoiler");
        Assert.Equal(50, PlayerPrefs.GetInt("playerScore"));
        Assert.Equal(new[] { LOCKED, ACTIVE, LOCKED }, Play.Saved()[0].statusPart);
        // Tapping the bought, active bumper again switches it back to OPEN and hides it.
        Play.Run("tap UpgradeItemUpgrade(Clone) 2");
        Play.Shown(false, "Bumper");
        Assert.Equal(new[] { LOCKED, OPEN, LOCKED }, Play.Saved()[0].statusPart);
    }

    [Fact]
    public void AWheelSetOrAColourReplacesTheOneInUse()
    {
        Play.Garage(1000);
        Play.Run("tap Wheels", "tap UpgradeItemWheel(Clone) 2");
        Assert.Equal(new[] { "Tire 0", "Tire 1", "Tire 2" }, Play.All<Image>("Image").Select(image => image.sprite.name));
        Play.Shown(false, "Wheels 0");
        Play.Run("tap Buy");
        // Buying wheel set 1 turns the set in use, set 0, to OPEN. Tapping set 0 afterwards makes
        // it ACTIVE again with no Buy tap.
        Assert.Equal(new[] { OPEN, ACTIVE, LOCKED }, Play.Saved()[0].statusWhell);
        Play.Run("tap UpgradeItemWheel(Clone)");
        Play.Shown(false, "Wheels 1");
        Assert.Equal(new[] { ACTIVE, OPEN, LOCKED }, Play.Saved()[0].statusWhell);

        Play.Run("tap Colors", "tap UpgradeItemColor(Clone) 3", "tap Buy");
        Assert.Equal(new[] { new Color(1, 1, 1), new Color(1, 0, 0), new Color(0, 0, 1) }, Play.All<Image>("Image").Select(image => image.color));
        Play.Shown(false, "Body 0");
        Assert.Equal(new[] { OPEN, LOCKED, ACTIVE }, Play.Saved()[0].statusColor);
    }

    [Fact]
    public void CloseDropsEveryPreviewNotBought()
    {
        Play.Garage(0);
        // With a score of 0 nothing can be bought, so both the spoiler and wheel set 2 stay
        // previews only.
        Play.Run("tap Upgrades", "tap UpgradeItemUpgrade(Clone)", "tap Wheels", "tap UpgradeItemWheel(Clone) 3", "tap Close");
        Play.Shown(false, "ScrollView", "Spoiler", "Wheels 2");
        Play.Shown(true, "Wheels 0");
    }

    [Fact]
    public void ASecondStartRestoresTheSelectedCarAndWhatWasBought()
    {
        Play.Garage(5000);
        Play.Run("tap Next", "tap Unlock", "tap Wheels", "tap UpgradeItemWheel(Clone) 2", "tap Buy", "tap Close", "tap Prev");
        // Starting again without clearing the preferences reloads the save, and the car left
        // selected, car 0, is shown.
        Program.Garage();
        Play.Shown(true, "Car 0(Clone)");
        // A save made on car 0 keeps what was bought on car 1.
        Play.Run("tap Colors", "tap UpgradeItemColor(Clone) 2", "tap Buy", "tap Close", "tap Next");
        Play.Shown(false, "Unlock");
        Play.Shown(true, "Wheels 1");
        Assert.Equal(new[] { OPEN, ACTIVE, LOCKED }, Play.Saved()[1].statusWhell);
    }

    [Fact]
    public void ApplyPartToCarSetsUpTheLowestActiveIndexOrElseIndexZero()
    {
        Play.Garage(0);
        CarCustomizable car = Program.Find("Car 0(Clone)").GetComponent<CarCustomizable>();
        List<CarInfo> saved = Play.Saved();
        saved[0].statusColor = new List<StatusDetail> { OPEN, ACTIVE, ACTIVE };
        saved[0].statusWhell = new List<StatusDetail> { OPEN, OPEN, LOCKED };
        // Two ACTIVE colours collapse to the lower index, so index 2 becomes OPEN. Wheels with no
        // ACTIVE entry get index 0 made ACTIVE, while LOCKED stays LOCKED.
        PlayerCarsManager.ApplyPartToCar(car, saved, 0);
        Assert.Equal(new[] { OPEN, ACTIVE, OPEN }, car.GetArrayStatusColors());
        Assert.Equal(new[] { ACTIVE, OPEN, LOCKED }, car.GetArrayStatusWheels());
    }
}

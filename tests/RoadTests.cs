/*
 * Checks traffic cars on the road scene: movement after Reset, combo counting as the player passes
 * one, and falling after a crash.
 */
using UnityEngine;
using Xunit;

public class RoadTests
{
    [Fact]
    public void ATrafficCarDrivesAlongZOnlyOnceReset()
    {
        Program.Road();
        Transform car = Program.Find("Car1").transform;
        car.GetComponent<CarTraffic>().CurrentVelocity = new Vector3(3, 3, 10);
        Play.Run("wait 1");
        // Without Reset the car is at (-2, 0, 20) after a second. After Reset, the next second
        // adds exactly 10 on z, the velocity's z, and ignores its x and y of 3.
        Assert.Equal(new Vector3(-2, 0, 20), car.position);
        Play.Run("send Car1 Reset", "wait 1");
        Assert.Equal(new Vector3(-2, 0, 30).ToString(), car.position.ToString());
    }

    [Fact]
    public void APassCountsACombo()
    {
        Program.Road();
        Play.Run("exit Car1");
        // An exit with no enter before it does not count.
        Assert.Equal(0, GameplayScript.Instance.currentCombo);
        Play.Run("wait 1", "enter Car1", "exit Car1");
        Assert.Equal(1, GameplayScript.Instance.currentCombo);
        Assert.Equal(1.02, GameplayScript.Instance.timeLastCombo, 0.001);
        Play.Run("enter Car1", "exit Car1");
        Assert.Equal(2, GameplayScript.Instance.currentCombo);
    }

    [Fact]
    public void ACrashedCarIsNoLongerDrivenAndFalls()
    {
        Program.Road();
        Play.Run("send Car1 Reset", "send Car1 Crash", "wait 1");
        // After one second both values fit a free fall under gravity: about 9.8 of downward speed
        // and 4.9 of drop.
        Assert.True(Program.Find("Car1").GetComponent<Rigidbody>().velocity.y < -9);
        Assert.True(Program.Find("Car1").transform.position.y < -4);
    }
}

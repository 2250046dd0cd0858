/*
 * Checks the garage camera: drag turning with a pitch limit, idle spin, the shop's view points and
 * ClampAngle's wrapping.
 */
using UnityEngine;
using Xunit;

public class CameraTests
{
    [Fact]
    public void ADragTurnsTheCameraWithinThePitchLimits()
    {
        Play.Garage(0);
        Transform camera = Camera.main.transform;
        Play.Run("drag 0 0", "wait 1");
        Vector3 before = camera.eulerAngles;
        // Moving the drag from 0 0 to 10 -5 adds 24 degrees of yaw and 12 of pitch, which is 2.4
        // degrees per drag unit, with pitch rising as the vertical coordinate falls.
        Play.Run("drag 10 -5", "wait 1");
        Assert.Equal(before.y + 24, camera.eulerAngles.y, 1.0);
        Assert.Equal(before.x + 12, camera.eulerAngles.x, 1.0);
        // This drag asks for far more pitch than the limit allows, so the camera stops at 80.
        Play.Run("drag 0 -100", "wait 1");
        Assert.Equal(80, camera.eulerAngles.x, 1.0);
    }

    [Fact]
    public void LeftAloneTheCameraSpinsAndADragPushesThatBack()
    {
        Play.Garage(0);
        Transform camera = Camera.main.transform;
        Play.Run("wait 3");
        float before = camera.eulerAngles.y;
        Play.Run("wait 2");
        Assert.Equal(before + 10, camera.eulerAngles.y, 0.5);
        // Of the next 3 seconds, the first is held back.
        Play.Run("drag 0 0", "wait 3");
        Assert.Equal(before + 20, camera.eulerAngles.y, 0.5);
    }

    [Fact]
    public void TheShopTakesTheCameraToAViewPointAndGivesItBack()
    {
        Play.Garage(0);
        MouseOrbit orbit = Camera.main.GetComponent<MouseOrbit>();
        Play.Run("tap Wheels");
        // Opening the wheel shop disables MouseOrbit and puts the camera exactly on View Wheel.
        Assert.False(orbit.enabled);
        Assert.Equal(Program.Find("View Wheel").transform.position, orbit.transform.position);
        Play.Run("tap Upgrades", "tap UpgradeItemUpgrade(Clone) 2");
        Assert.Equal(Program.Find("View Bumper").transform.position, orbit.transform.position);
        Play.Run("tap Colors");
        Assert.True(orbit.enabled);
        Assert.False(GarageCameraManager.Instance.enabled);
        Play.Run("tap Wheels", "tap Close");
        Assert.True(orbit.enabled);
    }

    [Fact]
    public void ClampAngleWrapsByOneTurnOnly()
    {
        // -800 wraps once to -440, which the limits then clamp to -90.
        Assert.Equal(-40, MouseOrbit.ClampAngle(-400, -90, 90));
        Assert.Equal(40, MouseOrbit.ClampAngle(400, -90, 90));
        Assert.Equal(-90, MouseOrbit.ClampAngle(-800, -90, 90));
    }
}

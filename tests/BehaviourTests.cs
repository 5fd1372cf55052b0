/*
 * Runs single game components through Host frames on top of the game booted by GameTest: spinning
 * garage props, nitro and impulse pushes on a Rigidbody, the ground material lookup, the log
 * reporter's GUI and the menu player-stats panel. Each assertion depends on how much game time ran
 * before it.
 */
using System;
using System.IO;
using Assets.Scripts.Game.Garage.Items;
using Assets.Scripts.Game.UI;
using EVP;
using UnityEngine;
using Xunit;

public class BehaviourTests : GameTest
{
    /// <summary>
    /// Makes a named child of the parent and returns its new component, so panel fields can be
    /// wired to real objects.
    /// </summary>
    private static T Put<T>(GameObject parent, string name) where T : Component
    {
        var go = new GameObject(name);
        go.transform.parent = parent.transform;
        return go.AddComponent<T>();
    }

    [Fact]
    public void GarageStandRotatedThingAndRotateSpinAtTheirRates()
    {
        var stand = new GameObject("Stand").AddComponent<GarageStand>();
        var thing = new GameObject("Thing").AddComponent<RotatedThing>();
        thing.RotationTime = 2;
        var rotate = new GameObject("Rotate");
        rotate.transform.eulerAngles = new Vector3(10, 0, 0);
        rotate.AddComponent<Rotate>();
        // One second fixes the rates asserted below: the stand turns 90 degrees a second, the
        // thing with RotationTime 2 reaches 180, and Rotate adds 100 degrees of yaw while its 10
        // degree pitch stays.
        Host.Run(1);
        Assert.Equal(90, stand.transform.localEulerAngles.y, 1);
        Assert.Equal(180, thing.transform.localEulerAngles.y, 1);
        Assert.Equal(new Vector3(10, 100, 0), rotate.transform.eulerAngles);
        // Two more seconds make three in all, so the stand reaches 270.
        Host.Run(2);
        Assert.Equal(270, stand.transform.localEulerAngles.y, 1);
    }

    [Fact]
    public void NitroPushesUpToItsSpeedCapAndRigidbodyImpulseKicksOnE()
    {
        var car = new GameObject("Car");
        var body = car.AddComponent<Rigidbody>();
        body.mass = 2;
        var nitro = car.AddComponent<VehicleNitro>();
        nitro.mode = VehicleNitro.Mode.Impulse;
        Host.PressKey(KeyCode.N);
        Host.Frame();
        Host.Frame();
        Assert.Equal(5, body.velocity.z, 3);
        Host.ReleaseKey(KeyCode.N);

        // The velocity is not reset, so this part starts from the z speed of 5 left by the impulse
        // part.
        nitro.mode = VehicleNitro.Mode.Acceleration;
        nitro.maxVelocity = 6;
        Host.PressKey(KeyCode.N);
        Host.Run(1);
        // The speed must stop near the cap of 6; the 0.2 margin allows the last push to carry it
        // slightly past the cap.
        Assert.InRange(body.velocity.z, 6, 6.2f);
        Host.ReleaseKey(KeyCode.N);

        car.AddComponent<RigidbodyImpulse>();
        Host.PressKey(KeyCode.E);
        Host.Frame();
        Assert.Equal(3, body.velocity.y, 3);
    }

    [Fact]
    public void GroundMaterialManagerGivesTheEntryOfAPhysicMaterialOrNull()
    {
        var grass = new PhysicMaterial();
        var manager = new GameObject("Ground").AddComponent<GroundMaterialManager>();
        // Before groundMaterials is set the lookup gives null; after it, entries match by object,
        // so a new PhysicMaterial with no entry also gives null.
        Assert.Null(manager.GetGroundMaterial(grass));
        manager.groundMaterials = new[] { new GroundMaterial { physicMaterial = new PhysicMaterial() }, new GroundMaterial { physicMaterial = grass, grip = 0.5f } };
        Assert.Equal(0.5f, manager.GetGroundMaterial(grass).grip);
        Assert.Null(manager.GetGroundMaterial(new PhysicMaterial()));
    }

    [Fact]
    public void ReporterGuiDrawsItsReporterInEachOnGui()
    {
        var console = Console.Out;
        var output = new StringWriter();
        var go = new GameObject("Reporter");
        go.AddComponent<Reporter>();
        go.AddComponent<ReporterGUI>();
        try
        {
            Console.SetOut(output);
            Debug.LogWarning("engine hot");
            Host.Frame();
            Host.Frame();
        }
        finally
        {
            // Restoring the writer in finally keeps a failed assertion from leaving later tests
            // writing into this one.
            Console.SetOut(console);
        }
        // Split gives one more piece than there are matches, so Length - 2 equals 1 only when the
        // text appears exactly twice: once as Debug's own console line and once more during the
        // frames.
        Assert.Equal(1, output.ToString().Split("Warning: engine hot").Length - 2);
    }

#pragma warning disable 618
    [Fact]
    public void MenuPlayerStatsShowsTheLabelsOpensTheShopAndEarnsMoneyWithAnAd()
    {
        var stats = new GameObject("PlayerStats").AddComponent<UiMenuPlayerStats>();
        stats.EarnMoneyButton = new GameObject("EarnMoneyButton");
        stats.ShopButton = new GameObject("StatsShopButton");
        stats.PlusShopButton = new GameObject("PlusShopButton");
        stats.PlayerLevelLabel = Put<UILabel>(stats.gameObject, "Level");
        stats.PlayerMoneyLabel = Put<UILabel>(stats.gameObject, "Money");
        stats.PlayerXpPointsLabel = Put<UILabel>(stats.gameObject, "Xp");
        stats.LanguageButton = Put<UiLanguageButton>(stats.gameObject, "Language");
        stats.LanguageButton.FlagSprite = Put<UISprite>(stats.gameObject, "Flag");
        stats.LanguageButton.LanguageLabel = Put<UILabel>(stats.gameObject, "LanguageLabel");
        Progress.AddXpPoints(700);
        // Init runs only after the labels are wired and 700 XP added, so it can fill them with
        // level 2, no money and 700.
        stats.Init(Game);
        Assert.Equal(new[] { "Level 2", "0", "700", "English" }, new[] { stats.PlayerLevelLabel.text, stats.PlayerMoneyLabel.text, stats.PlayerXpPointsLabel.text, stats.LanguageButton.LanguageLabel.text });

        Click("EarnMoneyButton");
        Assert.Equal(100, Progress.GetRealMoney());
        Assert.Equal("100", stats.PlayerMoneyLabel.text);
        Click("StatsShopButton");
        Assert.True(IsOpen("ShopPanel"));
        Click("ShopPanel(Clone)/BackButton");
        Click("PlusShopButton");
        Assert.True(IsOpen("ShopPanel"));
    }
#pragma warning restore 618
}

/*
 * Runs races frame by frame through the test host and checks the driving. It covers the five-car
 * field and HUD at the start, the HUD buttons and the speed readout, rivals chasing and backing up
 * when stuck, mesh damage turning into health loss and wrecks, respawning a car left on its side,
 * the kill zone and the pause menu. Tests that need every rival driving start with
 * StartRace(true); others switch one rival on through enabled.
 */
using System.Linq;
using Assets.Scripts.Game.Cars;
using Assets.Scripts.Game.Tools;
using EVP;
using UnityEngine;
using Xunit;

public class RaceTests : GameTest
{
    /// <summary>
    /// This is read again on each use, so it always follows the current player car.
    /// </summary>
    private VehicleController PlayerVehicle { get { return Level.PlayerCar.GetComponent<VehicleController>(); } }

    [Fact]
    public void TheRaceStartsWithThePlayerAndFourNamedRivalsAndTheHud()
    {
        StartRace();
        Assert.Empty(Host.Exceptions);
        Assert.Equal(5, Level.Cars.Count);
        Assert.Equal(5, Level.PlacesCount);
        Assert.Equal("Player", Level.PlayerCar.tag);
        Assert.IsType<PlayerCarController>(Level.PlayerCar);
        var rivals = Level.Cars.Where(c => c != Level.PlayerCar).ToList();
        Assert.All(rivals, r => Assert.IsType<EnemyAi>(r));
        Assert.Equal(4, rivals.Select(r => r.PlayerName).Distinct().Count());
        // Rivals have no VehicleStandardInput, so only the player's car reads input.
        Assert.All(rivals, r => Assert.Null(r.GetComponent<VehicleStandardInput>()));
        Assert.Equal(Level.PlayerCar.transform, Level.CameraController.target);
        Assert.True(IsOpen("GameHudPanel"));
        // After one second the HUD shows a car standing still: 0 speed, full health, and a timer
        // of 0 : 01.
        Host.Run(1);
        Assert.Equal("0 kph", Label("SpeedLabel"));
        Assert.Equal("100/100", Label("DamageLabel"));
        Assert.Equal("0 : 01", Label("LevelTimeLabel"));
        Assert.Equal(rivals[2].PlayerName, Label("Enemy3/NameLabel"));
        Assert.Equal(rivals[2].transform, Player.Find("Enemy3").GetComponent<FollowTargetCustom>().target);
        Assert.Contains(Game.SoundManager.MusicAudioSource.clip.name, new[] { "bensound-happyrock", "MainTheme" });
        Assert.True(Game.SoundManager.MusicAudioSource.isPlaying);
    }

    [Fact]
    public void TheHudButtonsDriveTheCarAndTheSpeedReadsInKphMphOrR()
    {
        StartRace();
        Press("AccelerateButton", true);
        Host.Run(2);
        var speed = PlayerVehicle.speed;
        Assert.True(speed > 10, "speed " + speed);
        // The kph label is the controller's speed times 3.2, rounded. Clicking the widget switches
        // to mph, which is speed times 2. For example, a speed of 12.5 reads 40 kph or 25 mph.
        Assert.Equal((speed * 3.2f).ToString("0") + " kph", Label("SpeedLabel"));
        Click("SpeedWidget");
        Assert.Equal((PlayerVehicle.speed * 2).ToString("0") + " mph", Label("SpeedLabel"));
        Press("LeftTurnButton", true);
        var heading = Level.PlayerCar.transform.forward;
        Host.Run(0.5f);
        Press("LeftTurnButton", false);
        // When the cross product of the old and new forward vectors has a negative y, the car has
        // turned left.
        Assert.True(Vector3.Cross(heading, Level.PlayerCar.transform.forward).y < -0.2f);
        Press("AccelerateButton", false);
        Press("BrakeButton", true);
        Host.Run(1);
        Assert.True(PlayerVehicle.speed < speed);
        Host.Run(4);
        // Holding the brake after the car stops drives it backwards, and any negative speed reads
        // R.
        Assert.True(PlayerVehicle.speed < 0);
        Assert.Equal("R", Label("SpeedLabel"));
        Press("BrakeButton", false);
        Host.Run(1);
        Assert.Equal(0, PlayerVehicle.throttleInput);
    }

    [Fact]
    public void RivalsChaseTargetsRetargetAndBackUpWhenStuck()
    {
        StartRace(true);
        var rival = Rival(0);
        var start = rival.transform.position;
        Host.Run(1);
        Assert.True(Vector3.Distance(start, rival.transform.position) > 1);
        Assert.NotEqual(0, rival.GetComponent<VehicleController>().throttleInput);
        var stuckRival = Rival(1);
        var stuck = stuckRival.transform;
        var place = stuck.position;
        // The stuck rival's position is reset every frame for 550 frames, which must set Reverse.
        // The last check requires that no rival's ChaseTime goes above 10.1.
        for (var i = 0; i < 550; i++)
        {
            stuck.position = place;
            Host.Frame();
        }
        Assert.True(stuckRival.Reverse);
        Assert.All(Level.Cars.OfType<EnemyAi>(), r => Assert.True(r.ChaseTime <= 10.1f));
    }

    [Fact]
    public void ARaceLeftAloneIsFoughtUntilTheResultsOpen()
    {
        StartRace(true);
        // The loop stops after 300 seconds of play, so a race that never ends fails the assert
        // instead of running forever.
        for (var i = 0; i < 300 && !Level.RaceFinished; i++)
            Host.Run(1);
        Assert.True(Level.RaceFinished);
        Assert.True(Level.AllCars.Count(c => c.Health < 100) >= 2);
        Assert.True(IsOpen("RaceResultsPanel"));
    }

    [Fact]
    public void MeshDamageCostsHealthTimes25AndAtZeroTheCarIsWreckedAndBrakes()
    {
        StartRace();
        var rival = Rival(0);
        rival.enabled = true;
        // Each unit of meshDamage costs 25 health: 0.4 takes the rival from 100 to 90, and 1 takes
        // the player to 75. Smoke opacity follows the health lost, 0.1 at 90 health and 1 once
        // wrecked.
        rival.GetComponent<VehicleDamage>().meshDamage += 0.4f;
        Host.Frame();
        Assert.Equal(90, rival.Health, 3);
        var smoke = rival.GetComponentInChildren<CarDamageEffects>().Smoke;
        Assert.True(smoke.gameObject.activeSelf);
        Assert.Equal(0.1f, smoke.startColor.a, 3);
        Level.PlayerCar.GetComponent<VehicleDamage>().meshDamage += 1;
        Host.Frame();
        Assert.Equal(75, Level.PlayerCar.Health, 3);
        Assert.Equal("75/100", Label("DamageLabel"));
        Assert.Equal(0.75f, Player.Find("DamageFillSprite").GetComponent<UISprite>().fillAmount, 3);

        // Another 4 units would cost 100, which pushes health to 0 and wrecks the rival.
        rival.GetComponent<VehicleDamage>().meshDamage += 4;
        Host.Frame();
        Assert.True(rival.IsWrecked);
        Assert.Equal(0, rival.Health);
        Assert.Equal(1, smoke.startColor.a);
        Host.Run(1);
        var vehicle = rival.GetComponent<VehicleController>();
        // A wrecked car is held with full brake, no throttle and no steering.
        Assert.Equal(new[] { 1f, 0f, 0f }, new[] { vehicle.brakeInput, vehicle.throttleInput, vehicle.steerInput });
    }

    [Fact]
    public void ACarOnItsSideFor3SecondsShowsRespawnWhichPutsItBackOnItsWheels()
    {
        StartRace();
        var car = Level.PlayerCar.transform;
        // A roll of 90 degrees puts the car on its side. The respawn button does not show yet at
        // 2.5 seconds, but it does by 3.5 seconds.
        car.localEulerAngles = new Vector3(0, 30, 90);
        var y = car.localPosition.y;
        Host.Run(2.5f);
        Assert.False(IsActive("RespawnButton"));
        Host.Run(1);
        Assert.True(Level.PlayerCar.NeedRespawn);
        Assert.True(IsActive("RespawnButton"));
        Click("RespawnButton");
        // Respawn removes the roll, keeps the 30 degree heading and lifts the car by 1 unit.
        Assert.Equal(0, car.localEulerAngles.z, 3);
        Assert.Equal(30, car.localEulerAngles.y, 1);
        Assert.Equal(y + 1, car.localPosition.y, 3);
        Host.Frame();
        Assert.False(IsActive("RespawnButton"));

        var rival = Rival(0);
        rival.enabled = true;
        // An enabled rival rolled to 100 degrees is set back on its wheels by itself within 3.5
        // seconds, with no button press.
        rival.transform.localEulerAngles = new Vector3(0, 0, 100);
        Host.Run(3.5f);
        Assert.Equal(0, rival.transform.localEulerAngles.z, 3);
    }

    [Fact]
    public void ACarThatEntersTheKillZoneMovesToAnEnemySpawnPoint()
    {
        StartRace();
        var car = Level.PlayerCar.transform;
        car.position = new Vector3(0, 0, 60);
        Host.Frame();
        // Entering the kill zone moves the car onto the position of one of the enemy spawn points.
        Assert.Contains(car.position, Level.EnemySpawnPoints.Select(p => p.transform.position));
    }

    [Fact]
    public void PauseOpensTheInGameOptionsWhoseExitReturnsToTheMainMenu()
    {
        StartRace();
        Click("OptionsButton");
        Assert.True(IsOpen("IngameOptionsPanel"));
        Click("ResumeButton");
        Assert.False(IsOpen("IngameOptionsPanel"));
        Click("OptionsButton");
        // Exit leaves the race for the main menu, and the garage shows the starting Snake again.
        Click("IngameOptionsPanel(Clone)/ExitButton");
        Host.Frame();
        Assert.False(IsOpen("GameHudPanel"));
        Assert.False(IsOpen("IngameOptionsPanel"));
        Assert.True(IsOpen("MainPanel"));
        Assert.Equal("Snake_Garage", Game.GarageManager.CurrentCar);
        Assert.False(Game.LoadingScreen.activeSelf);
        Assert.Empty(Host.Exceptions);
    }
}

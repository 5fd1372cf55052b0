/*
 * Checks the main menu buttons from a fresh boot: the camera move to the garage and back, the
 * music and sound switches, the language cycle, and the shop, add-coins and exit buttons. Whether
 * a choice is kept is checked by booting again on the same save folder.
 */
using Assets.Scripts.Game.Cars;
using EVP;
using UnityEngine;
using Xunit;

public class MenuTests : GameTest
{
    private static void AssertNear(Vector3 expected, Vector3 actual)
    {
        // Vectors count as equal within a distance of 0.01, so Euler angles that differ only by a
        // 360-degree wrap would still fail.
        Assert.True(Vector3.Distance(expected, actual) < 0.01f, expected + " != " + actual);
    }

    [Fact]
    public void SingleGameOpensTheGarageAndMovesTheCameraThereAndBack()
    {
        var camera = Camera.main.transform;
        Click("SingleGameButton");
        // 1.1 seconds of game time must be enough for the camera to reach its garage pose.
        Host.Run(1.1f);
        Assert.True(IsOpen("GaragePanel"));
        Assert.False(IsOpen("MainPanel"));
        AssertNear(new Vector3(-.69f, 2.39f, -9.95f), camera.position);
        AssertNear(new Vector3(15.25f, .96f, 0), camera.eulerAngles);

        Click("BackButton");
        Host.Run(1.1f);
        Assert.True(IsOpen("MainPanel"));
        Assert.False(IsOpen("GaragePanel"));
        AssertNear(new Vector3(0.157f, 1.42f, -8.9f), camera.position);
        AssertNear(new Vector3(0, .96f, 0), camera.eulerAngles);
    }

    [Fact]
    public void SettingsSwitchSoundAndMusicAndOkSavesThemForTheNextRace()
    {
        Click("SettingsButton");
        Assert.True(IsOpen("MainOptionsPanel"));
        // Each switch click flips the music: off gives a red Off label and volume 0, on gives
        // green and volume 1, and the third click leaves it off.
        Click("MusicOption/SwitchButton");
        Assert.Equal("Off", Label("MusicOption/ButtonLabel"));
        Assert.Equal(Color.red, Player.Find("MusicOption/ButtonLabel").GetComponent<UILabel>().color);
        Assert.Equal(0, Game.SoundManager.MusicAudioSource.volume);
        Click("MusicOption/SwitchButton");
        Assert.Equal(Color.green, Player.Find("MusicOption/ButtonLabel").GetComponent<UILabel>().color);
        Assert.Equal(1, Game.SoundManager.MusicAudioSource.volume);
        Click("MusicOption/SwitchButton");
        Click("SoundOption/SwitchButton");
        Click("OkButton");
        Assert.False(IsOpen("MainOptionsPanel"));

        // The reboot reads the save, so music starts muted and both switches read Off.
        Boot();
        Assert.True(Progress.CurrentSave.DisableMusic);
        Assert.Equal(0, Game.SoundManager.MusicAudioSource.volume);
        Click("SettingsButton");
        Assert.Equal(new[] { "Music", "Off", "Sound", "Off" }, new[] { Label("MusicOption/NameLabel"), Label("MusicOption/ButtonLabel"), Label("SoundOption/NameLabel"), Label("SoundOption/ButtonLabel") });
        Click("OkButton");
        StartRace();
        foreach (var car in Level.Cars)
        {
            Assert.False(car.GetComponentInChildren<VehicleAudio>().enabled);
            Assert.True(car.GetComponentInChildren<VehicleAudio>().audioClipTemplate.enabled);
            // With sound off, each car's VehicleAudio is disabled while its clip template stays
            // enabled, and the first CarAudio, searched among inactive objects too, sits on an
            // inactive object.
            Assert.False(car.GetComponentsInChildren<CarAudio>(true)[0].gameObject.activeSelf);
        }
    }

    [Fact]
    public void LanguageStepsThroughNineLanguagesAndTheNextStartOpensInTheSavedOne()
    {
        var labels = new[] { "Italiano", "Deutsch", "Français", "Español", "Português", "Polski", "Türkçe", "Русский", "English" };
        var flags = new[] { "Flag_Italy", "Flag_Germany", "Flag_France", "Flag_Spain", "Flag_Portugal", "Flag_Poland", "Flag_Turkey", "Flag_Russia", "Flag_UsEng" };
        for (var i = 0; i < labels.Length; i++)
        {
            Click("LanguageButton");
            Assert.Equal(labels[i], Label("LanguageButton/LanguageLabel"));
            Assert.Equal(flags[i], Player.Find("LanguageButton/FlagSprite").GetComponent<UISprite>().spriteName);
        }
        // Nine clicks went from English round to English again; two more land on Deutsch, which
        // the reboot must restore.
        Click("LanguageButton");
        Click("LanguageButton");

        Boot();
        Assert.Equal("German", Progress.CurrentSave.CurrentLanguage);
        Assert.Equal("Deutsch", Label("LanguageButton/LanguageLabel"));
        Click("SingleGameButton");
        // The garage level label is translated too, not only the language button.
        Assert.Equal("Stufe 1", Label("PlayerLevelLabel"));
    }

    [Fact]
    public void ShopAndAddCoinsOpenTheShopAndExitQuits()
    {
        Click("ShopButton");
        Assert.True(IsOpen("ShopPanel"));
        Click("ShopPanel(Clone)/BackButton");
        Assert.False(IsOpen("ShopPanel"));
        Click("MainPanel(Clone)/AddCoinsButton");
        Assert.True(IsOpen("ShopPanel"));
        Assert.False(Host.QuitRequested);
        // Exit must set the Host's quit flag, which Application.Quit raises.
        Click("MainPanel(Clone)/ExitButton");
        Assert.True(Host.QuitRequested);
    }
}

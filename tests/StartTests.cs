/*
 * Tests of what the program does at start: it picks a language from LANG or from System.bin, shows
 * the title and reads saved settings back. A short sound test checks how background music plays
 * and stops.
 */
using UnityEngine;
using Xunit;

public class StartTests : GameTest
{
    [Fact]
    public void FirstRunShowsTheTitleInTheLanguageOfTheSystem()
    {
        var system = Start("ja_JP.UTF-8");

        Assert.Equal("ja", system.language);
        Assert.True(Shown("Title/TITLE_START/selected"));
        foreach (var button in new[] { "TITLE_CONTINUE", "TITLE_SETTING", "TITLE_LANG", "TITLE_CG", "TITLE_END" })
        {
            Assert.True(Shown("Title/" + button + "/normal"));
        }
        Assert.False(Shown("Adventure"));
        Assert.Equal("logo_ja", Sprite("Title/Logo"));

        // Only the language part of LANG counts: en_GB gives "en".
        Assert.Equal("en", Start("en_GB.UTF-8").language);
    }

    [Fact]
    public void SettingsSavedInSystemBinAreReadBackAtTheNextStart()
    {
        var system = Start();
        system.language = "zh";
        Common.bgmVolume = 0.3f;
        Common.isNoReadSkip = true;
        Common.passingPicture.Add("cg01");
        SaveLoad.saveSystemData();

        // NewProcess wipes Common as a new process would, so every value checked next must come
        // from System.bin.
        NewProcess();
        system = Start("ja_JP.UTF-8");

        // A saved language wins over the LANG of the new start.
        Assert.Equal("zh", system.language);
        Assert.Equal(0.3f, Common.bgmVolume);
        Assert.True(Common.isNoReadSkip);
        Assert.Equal(new[] { "cg01" }, Common.passingPicture);
    }

    [Fact]
    public void LoadSystemDataWithNoFileKeepsTheDefaultsAndEmptyUnlockLists()
    {
        Start();
        // With no System.bin, loading replaces the null list with an empty one and keeps the 0.8
        // music default.
        Common.passingScene = null;

        SaveLoad.loadSystemData();

        Assert.Empty(Common.passingScene);
        Assert.Equal(0.8f, Common.bgmVolume);
    }
}

public class SoundTests : GameTest
{
    [Fact]
    public void BgmPlaysLoopedAtTheBgmVolumeAndStops()
    {
        var system = Start();
        Common.bgmVolume = 0.4f;
        // bgmVolume() copies Common.bgmVolume to the music source, and the music then plays at
        // 0.4.
        system.bgmVolume();

        Run("enter");
        var bgm = Sound("bgmSound");
        Assert.Equal("bgm01", bgm.playingClip.name);
        Assert.True(bgm.loop);
        Assert.Equal(0.4f, bgm.volume);

        system.bgmStop();
        Assert.False(bgm.isPlaying);
    }
}

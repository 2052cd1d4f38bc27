/*
 * Tests of the settings screen. Keys move over eleven rows and change values in steps of 0.1 kept
 * within 0 and 1; sliders, buttons and handler calls do the same. Reset asks before it restores
 * the defaults, and Esc saves to System.bin and returns to the screen that opened the settings.
 */
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class SettingTests : GameTest
{
    /// <summary>
    /// Two downs from the first title button reach TITLE_SETTING.
    /// </summary>
    static void OpenFromTitle() => Run("down", "down", "enter");

    [Fact]
    public void KeysMoveOverElevenRowsAndChangeTheValues()
    {
        Start();
        OpenFromTitle();
        // "up" from the first row wraps to the last, RESET.
        Run("up");
        Assert.True(Shown("Setting/RESET/TitleSelected"));
        // "right" raises the message speed one step of 0.1, to 0.6.
        Run("down", "right");
        Assert.True(Shown("Setting/MESSAGE_SPEED/TitleSelected"));
        Assert.Equal(0.6f, Common.messageSpeed, 3);

        // On the skip-read row, "left" selects Yes and "right" No.
        Run("down", "down", "left");
        Assert.True(Common.isNoReadSkip);
        Assert.True(Shown("Setting/SKIP_READ/Yes/selected"));
        Run("right");
        Assert.False(Common.isNoReadSkip);

        // Voice volume reaches its source through the slider's handler
        Run("down", "down", "down", "down", "right");
        Assert.Equal(0.9f, Common.voiceVolume, 3);
        Assert.Equal(0.9f, Sound("voiceSound").volume, 3);
        Assert.Equal(0.9f, GameObject.Find("VOICE_VOLUME/Slider").GetComponent<Slider>().value, 3);

        // Opacity reaches the message window
        Run("down", "down", "left", "esc", "up", "up", "enter");
        Assert.Equal(0.7f, GameObject.Find("Adventure/MessageWindow").GetComponent<Image>().color.a, 3);
    }

    [Fact]
    public void ValuesStayWithinZeroAndOne()
    {
        Start();
        OpenFromTitle();
        Common.messageSpeed = 0.05f;
        // 0.05 minus one step would be -0.05 but is held at 0; 0.95 plus two steps would be 1.15
        // but is held at 1.
        Run("left");
        Assert.Equal(0f, Common.messageSpeed);
        Common.messageSpeed = 0.95f;
        Run("right", "right");
        Assert.Equal(1f, Common.messageSpeed);
    }

    [Fact]
    public void SliderMovesTheValueAndTheCursor()
    {
        Start();
        OpenFromTitle();
        Run("slide BGM_VOLUME/Slider 0.3");
        Assert.Equal(0.3f, Common.bgmVolume);
        // Dragging a slider also moves the cursor to that slider's row.
        Assert.Equal((int)SETTING_CSOL.BGM_VOLUME, Common.settingCsol);

        // The No handler runs last, so select-skip ends off.
        Run("call Setting onYesSelectSkip", "call Setting onNoSelectSkip");
        Assert.False(Common.isSelectSkip);
    }

    [Fact]
    public void ResetAsksThenRestoresTheDefaults()
    {
        Start();
        OpenFromTitle();
        // "right" makes the speed 0.6; "up" moves to RESET; Enter opens the dialog with OK
        // selected.
        Run("right", "up", "enter");
        Assert.True(Shown("Setting/ResetDialog/SETTING_INIT_OK/selected"));
        // "down" picks the other answer, so the dialog closes and 0.6 stays.
        Run("down", "enter");
        Assert.False(Shown("Setting/ResetDialog"));
        Assert.Equal(0.6f, Common.messageSpeed, 3);

        // The cursor is still on RESET: Enter reopens the dialog and Enter on OK restores the 0.5
        // default.
        Run("enter", "enter");
        Assert.Equal(0.5f, Common.messageSpeed);

        Run("slide BGM_VOLUME/Slider 0.2", "click SETTING_INIT", "click SETTING_INIT_OK");
        Assert.Equal(0.8f, Common.bgmVolume);
    }

    [Fact]
    public void EscSavesAndReturnsToWhereTheScreenWasOpened()
    {
        Start();
        OpenFromTitle();
        // Esc writes the new speed into System.bin before returning to the title.
        Run("right", "esc");
        Assert.True(Shown("Title"));
        Assert.Contains("\"messageSpeed\":0.6", File.ReadAllText(SaveFile("System.bin")));

        // The title cursor is still on Setting, so up, up and Enter start a game. Settings opened
        // from its menu replace the adventure screen until Esc.
        Run("up", "up", "enter", "click MENU", "click SETTING");
        Assert.True(Shown("Setting"));
        Assert.False(Shown("Adventure"));
        Run("esc");
        Assert.True(Shown("Adventure"));
    }
}

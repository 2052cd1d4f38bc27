/*
 * Tests of the title screen. The six buttons wrap under the keys. Enter or a click opens what each
 * button names, the quit and language dialogs confirm their choice, and a new game starts the
 * scene for the current language.
 */
using System.IO;
using UnityEngine;
using Xunit;

public class TitleTests : GameTest
{
    [Fact]
    public void KeysWrapOverTheSixButtonsAndEnterOpensWhatEachNames()
    {
        Start();
        // The cursor wraps both ways: up from Start reaches End, and down from End returns to
        // Start.
        Run("up");
        Assert.True(Shown("Title/TITLE_END/selected"));
        Run("down");
        Assert.True(Shown("Title/TITLE_START/selected"));

        Run("down", "enter");
        Assert.True(Shown("SaveLoad/LoadTitle"));
        // Each Esc returns to the title with the cursor kept, so one more "down" reaches the next
        // button.
        Run("esc", "down", "enter");
        Assert.True(Shown("Setting/MESSAGE_SPEED/TitleSelected"));
        Run("esc", "down", "enter");
        Assert.True(Shown("Title/LangDialog"));
        Run("esc", "down", "enter");
        Assert.True(Shown("Gallery/CG_MODE/selected"));
        Run("esc", "down", "enter");
        Assert.True(Shown("Title/QuitDialog/TITLE_DIALOG_YES/selected"));
        // The quit dialog opens on Yes, so "down" and Enter pick No.
        Run("down", "enter");
        Assert.False(Shown("Title/QuitDialog"));
        // Enter reopens the dialog and Esc closes it without quitting.
        Run("enter", "esc");
        Assert.False(Shown("Title/QuitDialog"));
        Assert.False(Application.quitRequested);

        Run("enter", "enter");
        Assert.True(Application.quitRequested);
    }

    [Fact]
    public void NewGameStartsTheScenario()
    {
        Start();
        Run("enter");
        Assert.False(Shown("Title"));
        Assert.Equal("Good morning.", Text("Adventure/MessageWindow/Message"));
    }

    [Fact]
    public void ClicksOnTheTitleButtonsDoWhatTheKeysDo()
    {
        Start();
        // Hovering moves the title cursor as a key press would.
        Run("hover TITLE_CG");
        Assert.True(Shown("Title/TITLE_CG/active"));
        Assert.Equal((int)TITLE_CSOL.CG, Common.titleCsol);

        Run("click TITLE_SETTING");
        Assert.True(Shown("Setting"));
        Run("click SETTING_BACK", "click TITLE_CONTINUE");
        Assert.True(Shown("SaveLoad/LoadTitle"));
        Run("click SAVELOAD_BACK", "click TITLE_CG");
        Assert.True(Shown("Gallery"));
        Run("click GALLERY_BACK", "click TITLE_END");
        Assert.True(Shown("Title/QuitDialog"));
        Run("click TITLE_DIALOG_NO");
        Assert.False(Shown("Title/QuitDialog"));
        Run("click TITLE_START");
        Assert.True(Shown("Adventure"));

        // A second Start on the same save folder brings the title back, so the End button can be
        // tested with Yes.
        Start();
        Run("click TITLE_END", "click TITLE_DIALOG_YES");
        Assert.True(Application.quitRequested);
    }

    [Fact]
    public void TheLanguageDialogSwitchesSavesAndRedrawsTheLogo()
    {
        var system = Start();
        Assert.Equal("logo_en", Sprite("Title/Logo"));

        Run("click TITLE_LANG", "click TITLE_DIALOG_JP");
        Assert.Equal("ja", system.language);
        Assert.Equal("logo_ja", Sprite("Title/Logo"));
        Assert.False(Shown("Title/LangDialog"));
        Assert.Contains("\"language\":\"ja\"", File.ReadAllText(SaveFile("System.bin")));

        // Each choice in the dialog also switches the logo to that language.
        Run("click TITLE_LANG", "click TITLE_DIALOG_ZH");
        Assert.Equal("logo_zh", Sprite("Title/Logo"));

        // Esc closes the dialog and keeps the language
        Run("click TITLE_LANG", "esc");
        Assert.False(Shown("Title/LangDialog"));
        Assert.Equal("zh", system.language);
    }

    [Fact]
    public void NewGameInJapanesePlaysTheSceneWithoutSuffix()
    {
        // With Japanese the scene name has no language suffix.
        Start("ja_JP.UTF-8");
        Run("enter");
        Assert.Equal("m001", Common.nowSceneName);
        Assert.Equal("おはよう。", Text("Adventure/MessageWindow/Message"));
    }
}

/*
 * Tests of saving and loading through the slot screen. Each test plays a few lines, saves into a
 * slot and then checks the files dataN.bin and saveN.png in the save folder. Some tests then
 * change a save file's text, or call SaveLoad.loadData directly, to check what loading restores.
 */
using System.IO;
using Xunit;

public class SaveLoadTests : GameTest
{
    const string Message = "Adventure/MessageWindow/Message";

    /// <summary>
    /// This relies on the save files being plain text with quoted JSON-like keys, as the replaced
    /// strings show.
    /// </summary>
    static void Edit(string file, string from, string to) =>
        File.WriteAllText(SaveFile(file), File.ReadAllText(SaveFile(file)).Replace(from, to));

    [Fact]
    public void SlotsAreNumberedAcrossPagesAndTheNewestIsMarked()
    {
        Start();
        // Enter starts a new game. Enter on the save screen then writes the slot under the cursor,
        // here slot 0 of page 1.
        Run("enter", "click MENU", "click SAVE");
        Assert.True(Shown("SaveLoad/SaveTitle"));
        Run("enter");
        Assert.True(File.Exists(SaveFile("data0.bin")));
        Assert.True(File.Exists(SaveFile("save0.png")));
        Assert.True(Shown("SLOT_0/newSelected"));

        // Changing the saved date from 20.. to 19.. makes slot 0 the older save, so the next save
        // is the newest.
        Edit("data0.bin", "\"saveDate\":\"20", "\"saveDate\":\"19");
        Run("click PAGE2_SELCT", "click SLOT_4");
        // Slot numbers run 9 per page: page 2, slot 4 is 9 + 4 = 13. Pages 1 and 2 therefore fill
        // 0-17, and the auto slots are 18 and 19.
        Assert.True(File.Exists(SaveFile("data13.bin")));
        Assert.True(File.Exists(SaveFile("save13.png")));
        Assert.True(Shown("SLOT_4/newSelected"));
        Run("click PAGE1_SELCT");
        // Once another save is newer, slot 0 loses its newest mark.
        Assert.True(Shown("SLOT_0/normal"));

        // Info and preview follow the cursor; an empty slot clears them
        Run("hover SLOT_0");
        Assert.Equal("Good morning.", Text("SaveLoad/Info"));
        Assert.Equal("save0", Sprite("SaveLoad/Preview"));
        Run("right");
        // Moving right reaches slot 1, which is empty, so the info text clears and the preview is
        // hidden.
        Assert.Equal("", Text("SaveLoad/Info"));
        Assert.False(Shown("SaveLoad/Preview"));
    }

    [Fact]
    public void AnOccupiedSlotAsksBeforeItIsOverwritten()
    {
        Start();
        Run("enter", "click MENU", "click SAVE", "enter");
        // The slot is marked "old" so the test can tell whether the save file was rewritten.
        Edit("data0.bin", "Good morning.", "old");

        Run("enter");
        Assert.True(Shown("SelectDialog/OverwriteMessage"));
        // "down" moves to the dialog's second answer; choosing it closes the dialog and leaves the
        // file as it was.
        Run("down", "enter");
        Assert.False(Shown("SelectDialog"));
        Assert.Contains("old", File.ReadAllText(SaveFile("data0.bin")));

        Run("click SLOT_0", "click SAVELOAD_YES");
        // Confirming rewrites the slot with the current line.
        Assert.Contains("Good morning.", File.ReadAllText(SaveFile("data0.bin")));
    }

    [Fact]
    public void LoadResumesTheSavedLineWithItsPictureMusicAndBacklog()
    {
        Start();
        // Three Enters reach the choice line. The save goes to page 2, slot 2, which is file 11.
        Run("enter", "enter", "enter", "click MENU", "click SAVE", "click PAGE2_SELCT", "click SLOT_2", "esc");
        Run("click MENU", "click TITLE", "click TITLE_BACK_YES");

        Run("down", "enter");
        // Down then Enter on the title is the Continue button.
        Assert.True(Shown("SaveLoad/LoadTitle"));
        // The load screen opens on page 2, where the only save was made.
        Assert.True(Shown("PAGE2_SELCT/selected"));
        Run("click SLOT_5");
        // Slot 5 is empty, so clicking it asks nothing.
        Assert.False(Shown("SelectDialog"));
        Run("click SLOT_2");
        Assert.True(Shown("SelectDialog/LoadMessage"));
        Run("enter");

        Assert.Equal("Where shall we go?", Text(Message));
        Assert.Equal("cg02", Sprite("Adventure/Bg"));
        Assert.Equal("bgm01", Sound("bgmSound").playingClip.name);
        Assert.True(Shown("ADV_SELECT_A"));
        // The backlog holds the three lines played before the save.
        Assert.Equal(3, Common.historyData.Count);
    }

    [Fact]
    public void TheAutoPageHoldsTheSceneStartAutosaves()
    {
        Start();
        // The game start and the choice that starts m002 are the two scene starts. Each one writes
        // an auto slot, 18 and then 19.
        Run("enter", "enter", "enter", "enter");
        Assert.True(File.Exists(SaveFile("data18.bin")));
        Assert.True(File.Exists(SaveFile("data19.bin")));

        Run("click MENU", "click LOAD", "f3");
        Assert.True(Shown("AUTO_SELCT/selected"));
        // The first Enter picks the first auto slot and the second confirms the load.
        Run("enter", "enter");
        Assert.Equal("m001_en", Common.nowSceneName);
        Assert.Equal("Good morning.", Text(Message));
    }

    [Fact]
    public void LoadDataNamesTheSceneForTheCurrentLanguage()
    {
        var system = Start();
        Run("enter", "click MENU", "click SAVE", "enter");

        system.language = "ja";
        // loadData takes the file name without ".bin". It rebuilds the scene name from the
        // language now set, not the one at save time: "ja" has no suffix and "zh" gets "_zh".
        SaveLoad.loadData("data0");
        Assert.Equal("m001", Common.nowSceneName);
        system.language = "zh";
        SaveLoad.loadData("data0");
        Assert.Equal("m001_zh", Common.nowSceneName);
    }

    [Fact]
    public void APendingJumpButtonFromASaveJumpsToItsScene()
    {
        Start();
        Run("enter", "click MENU", "click SAVE", "enter");
        Edit("data0.bin", "\"isEjaculationButton\":false", "\"isEjaculationButton\":true");
        // These two edits fake a save made while the jump button was waiting, pointing at m002_en.
        Edit("data0.bin", "\"ejaculationJumpScene\":null", "\"ejaculationJumpScene\":\"m002_en\"");
        Assert.False(Shown("Adventure/EJACULATION"));

        // Esc closes the save screen. Menu, Load, then two Enters load slot 0.
        Run("esc", "click MENU", "click LOAD", "enter", "enter");
        Assert.True(Shown("Adventure/EJACULATION"));
        Run("click EJACULATION");
        Assert.Equal("We reached the park.", Text(Message));
        Assert.False(Shown("Adventure/EJACULATION"));
    }
}

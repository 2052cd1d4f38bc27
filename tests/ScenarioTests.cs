/*
 * Tests of scenario play. A new game shows lines, name, background and music; choices jump between
 * scenes; skip, auto and the message effect pace the lines; the backlog and menu work over a
 * running scene. Each test steps the program with Run commands and reads the message window or
 * Common's flags.
 */
using System.IO;
using UnityEngine;
using UnityEngine.AddressableAssets;
using Xunit;

public class ScenarioTests : GameTest
{
    const string Message = "Adventure/MessageWindow/Message";

    [Fact]
    public void NewGamePlaysLinesAndChoicesToTheEndAndSavesTheUnlocks()
    {
        Start();
        // The count of loaded assets is taken before play so the final check sees only what the
        // scenario added.
        int loaded = Addressables.loaded.Count;
        Run("enter");
        Assert.Equal("Yu", Text("Adventure/MessageWindow/Name"));
        Assert.Equal("Good morning.", Text(Message));
        Assert.Equal("cg01", Sprite("Adventure/Bg"));
        Assert.Equal("bgm01", Sound("bgmSound").playingClip.name);

        Run("enter", "enter");
        Assert.Equal("Where shall we go?", Text(Message));
        Assert.Equal("To the park", Text("ADV_SELECT_A/Text"));
        // Down then up returns to the first choice, so Enter picks "To the park" and jumps to
        // m002.
        Run("down", "up", "enter");
        Assert.Equal("We reached the park.", Text(Message));
        Assert.False(Shown("ADV_SELECT_A"));

        // Past the last line the program returns to the title, stops the music and writes the
        // unlock lists to System.bin.
        Run("enter", "enter", "enter");
        Assert.True(Shown("Title"));
        Assert.False(Sound("bgmSound").isPlaying);
        string system = File.ReadAllText(SaveFile("System.bin"));
        Assert.Contains("\"passingScene\":[\"m001\",\"m002\"]", system);
        Assert.Contains("\"passingPicture\":[\"cg01\",\"cg02\",\"cg03\",\"cg04\"]", system);
        // The file also keeps an entry made of m002_en and a line number.
        Assert.Contains("\"m002_en:2\"", system);
        // Each sound keeps only the clip it loaded last: music, voice and effect
        Assert.Equal(loaded + 3, Addressables.loaded.Count);
    }

    [Fact]
    public void AChoiceButtonJumpsToItsScene()
    {
        Start();
        // Choice B leads back to m001_en, the scene where play began.
        Run("enter", "enter", "enter", "click ADV_SELECT_B");
        Assert.Equal("m001_en", Common.nowSceneName);
        Assert.Equal("Good morning.", Text(Message));
    }

    /// <summary>A new game at this message speed, with the effect on: the steps its first line takes to show whole.</summary>
    static int StepsToShowTheFirstLine(float speed)
    {
        // NewProcess is needed because this helper runs more than once in one test, and the
        // GameTest constructor resets Common only once.
        NewProcess();
        Start(messageEffect: true);
        Common.messageSpeed = speed;
        Run("enter");
        int steps = 0;
        // Each "wait 1" is one step. The StartsWith check makes every partial text a prefix of the
        // line, so the text can only grow.
        for (; Text(Message) != "Good morning."; steps++)
        {
            Assert.StartsWith(Text(Message), "Good morning.");
            Run("wait 1");
        }
        return steps;
    }

    [Fact]
    public void WithTheMessageEffectTheMessageGrowsAtTheMessageSpeedAndEnterCompletesIt()
    {
        // Speed 0 must take more steps than speed 1. Speed 1 still needs at least 2 steps, so the
        // effect is really on.
        int slow = StepsToShowTheFirstLine(0), fast = StepsToShowTheFirstLine(1);
        Assert.InRange(fast, 2, slow - 1);

        NewProcess();
        Start(messageEffect: true);
        // With the effect on, the second Enter finishes the growing line and does not advance;
        // line number 0 shows it stayed put.
        Run("enter", "enter");
        Assert.Equal("Good morning.", Text(Message));
        Assert.Equal(0, Common.nowSceneLineNo);
        Run("enter");
        Assert.Equal(1, Common.nowSceneLineNo);
        Assert.NotEqual("Morning light fills the room.", Text(Message));
    }

    [Fact]
    public void WithTheMessageEffectOffTheLineIsWholeOnItsFirstStep()
    {
        Start(messageEffect: true);
        // Down, down, Enter opens the settings from the title. onNoUseEffect turns the effect off,
        // Esc returns to the title, and up, up goes back to Start.
        Run("down", "down", "enter", "call Setting onNoUseEffect", "esc", "up", "up");
        Input.Press(KeyCode.Return);
        // One Return press and two frames are enough for the whole line.
        Host.Frames(2);
        Assert.Equal("Good morning.", Text(Message));
    }

    [Fact]
    public void SkipRunsThroughReadLinesAndStopsAtAChoice()
    {
        Start();
        Run("enter", "click SKIP");
        Assert.Equal("Good morning.", Text(Message));

        // With isNoReadSkip on, skip passes lines not yet read. It stops at the choice and turns
        // itself off.
        Common.isNoReadSkip = true;
        Run("wait 5");
        Assert.Equal("Where shall we go?", Text(Message));
        Assert.False(Common.isSkipMode);

        Common.isNoReadSkip = false;
        Common.isSelectSkip = false;
        // Choice B replays m001, whose lines are read. Skip runs to the choice again but, with
        // isSelectSkip off, it stays on.
        Run("click ADV_SELECT_B", "click SKIP", "wait 5");
        Assert.Equal("Where shall we go?", Text(Message));
        Assert.True(Common.isSkipMode);
        Assert.True(Shown("Adventure/SKIP/selected"));
    }

    [Fact]
    public void AutoAdvancesAfterItsWaitAndTurnsSkipOff()
    {
        Start();
        // autoMessageSpeed is set before Auto is clicked, since the wait that the test expects to
        // pass within 30 waits follows from it.
        Common.autoMessageSpeed = 1f;
        Run("enter", "click SKIP", "click AUTO");
        // Turning Auto on turns Skip off.
        Assert.False(Common.isSkipMode);
        Assert.True(Shown("Adventure/AUTO/selected"));
        Assert.Equal("Good morning.", Text(Message));
        Run("wait 30");
        Assert.Equal("Morning light fills the room.", Text(Message));
    }

    [Fact]
    public void BacklogListsNewestFirstAndPlaysAVoice()
    {
        Start();
        Run("enter", "enter", "enter", "click MENU", "click HISTORY");
        // Cell0 is the newest line and Cell2 the oldest of the three played. The middle line has
        // no voice, so its cell shows no voice button.
        Assert.Equal("Where shall we go?", Text("Scroller/Cell0/Message"));
        Assert.Equal("Good morning.", Text("Scroller/Cell2/Message"));
        Assert.False(Shown("Scroller/Cell1/Voice"));

        Run("call Cell2 Push");
        Assert.Equal("v001", Sound("voiceSound").playingClip.name);

        Run("click HISTORY_BACK");
        Assert.True(Shown("Adventure"));
        Assert.False(Shown("History"));
    }

    [Fact]
    public void MenuClosesWithEscAndTheTitleItemAsksFirst()
    {
        Start();
        Run("enter", "click MENU");
        Assert.True(Shown("Adventure/Menu"));
        Run("esc");
        Assert.False(Shown("Adventure/Menu"));

        Run("click MENU", "click TITLE");
        // The title-return dialog opens with No selected.
        Assert.True(Shown("TitleBackDialog/TITLE_BACK_NO/selected"));
        Run("click TITLE_BACK_NO");
        Assert.False(Shown("TitleBackDialog"));
        // After No, play goes on from where it was.
        Run("enter");
        Assert.Equal("Morning light fills the room.", Text(Message));

        Run("click MENU", "click TITLE", "click TITLE_BACK_YES");
        Assert.True(Shown("Title"));
        Assert.False(Shown("Adventure"));
    }
}

using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The state every screen shares: settings, cursors, key flags polled by WAdvSystem, the scene and
/// line now playing, and the unlock lists kept in System.bin.
/// </summary>
public static class Common
{
    // Keys of this step (WAdvSystem polls them)
    public static bool keyUp, keyDown, keyLeft, keyRight, keyEnter, keyEsc, keyF1, keyF2, keyF3;

    // Settings (System.bin)
    public static float messageSpeed, autoMessageSpeed, bgmVolume, voiceVolume, seVolume, textWindowOpacity;
    public static bool isNoReadSkip, isUseEffect, isSelectSkip;
    public static int autoSaveNo;
    public static int savepage;
    public static List<string> passingScene = new List<string>();
    public static List<string> passingMessage = new List<string>();
    public static List<string> passingPicture = new List<string>();
    public static List<string> passingMovie = new List<string>();

    // Modes
    public static SYSTEM_MODE systemMode = SYSTEM_MODE.TITLE;
    public static TITLE_MODE titleMode = TITLE_MODE.TO_TITLE;
    public static int titleCount;
    public static ADVENTURE_SCENE_TYPE advSceneType, nextAdvSceneType;
    public static ADV_MODE advMode;
    public static int sceneOpenCo;
    public static bool isSkipMode, isAutoMode, isBackLogMode, isLoadData, isMessageWindowOff;
    public static bool isMenuOpen, isMenuAnimeClose;
    public static int menuOpenCo, menuOpenCaptureCo;
    public static bool isDialogDisp, isLangDialogDisp, isSaveMode;
    public static bool isCgMode = true;
    public static bool isPlayReCollectionMode;
    public static string playReCollectionScene;
    public static string[] cgModeList;
    public static int cgModeNo;

    // Cursors
    public static int titleCsol, dialogCsol, titleDialogCsol, menuCsol, advSelectCsol, settingCsol, cgCsol;
    public static int saveLoadCsol, savecsol, saveDataNo;

    // Save slots
    public static SaveInfoData saveInfo = new SaveInfoData();
    public static string saveFileString;

    // The scene and line now playing, and what a save restores
    public static SceneMasterTable sceneData;
    public static string nowSceneName;
    public static int nowSceneLineNo, nowSceneDataMax;
    public static AdvData advData = new AdvData();
    public static List<HistoryData> historyData = new List<HistoryData>();
    public static MESSAGE_WINDOW_TYPE messageWindowType;
    public static string bgName, bgmName, seLoopName, movieName, movieScriptName;
    public static string bustUpName, bustUpAnime, bustUpScript;
    public static int[] touchCount;
    public static bool m001_04Flag, m001_00_mune2Flag, m001_00_kokan2Flag;
    public static bool isEjaculationButton, isEjaculationButtonMode;
    public static string ejaculationJumpScene;

    public static void clearHistory()
    {
        historyData.Clear();
    }

    /// <summary>Writes the screenshot that SaveLoadCtrl shows beside save slot no.</summary>
    public static void screenShotSet(int no)
    {
        ScreenCapture.CaptureScreenshot(Application.persistentDataPath + "/save" + no + ".png");
    }

    /// <summary>Loads scene table name and starts it at its first line; false when there is none.</summary>
    public static bool changeScene(string name)
    {
        var table = Resources.Load<SceneMasterTable>(name);
        if (table == null)
        {
            return false;
        }
        sceneData = table;
        nowSceneName = name;
        nowSceneLineNo = 0;
        nowSceneDataMax = table.message.Count;
        return true;
    }
}

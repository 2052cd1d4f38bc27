/*
 * A serializable snapshot of one save slot. It records the current scene and line number, the
 * window type, background and bustup state, and sound and movie names.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class SaveData
{
    public string saveDate;
    public string saveMessage;

    public string nowSceneName;
    public int nowSceneLineNo;
    public MESSAGE_WINDOW_TYPE messageWindowType;

    public string bgName;
    public string bustUpName;
    public string bustUpAnime;
    public string bustUpScript;


    /// <summary>
    /// These three flags, touchCount and the ejaculation button settings are stored as they are,
    /// with no logic in this class.
    /// </summary>
    public bool m001_04Flag;
    public bool m001_00_mune2Flag;
    public bool m001_00_kokan2Flag;

    public int[] touchCount;

    public string bgmName;
    public string seLoopName;
    public string movieName;
    public string movieScriptName;

    public bool isEjaculationButton;
    public string ejaculationJumpScene;
    public bool isEjaculationButtonMode;

    /// <summary>
    /// The history entries saved with the slot, so the backlog can be rebuilt on load.
    /// </summary>
    public List<HistoryData> historyData;
}

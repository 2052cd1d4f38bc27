/*
 * Serializable system settings: language, text speeds, skip and effect switches, volumes, window
 * opacity, auto-save number and save page.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class SaveSystemData
{
    public  string language;
    public float messageSpeed;
    public float autoMessageSpeed;
    public bool isNoReadSkip;
    public bool isUseEffect;
    public bool isSelectSkip;
    public float bgmVolume;
    public float voiceVolume;
    public float seVolume;
    public float textWindowOpacity;
    public int autoSaveNo;

    public int savepage;


    /// <summary>
    /// Names of passed scenes, messages, pictures and movies. CGCtrl looks up Common.passingScene
    /// and Common.passingPicture by these names to unlock gallery cells.
    /// </summary>
    public List<string> passingScene;
    public List<string> passingMessage;
    public List<string> passingPicture;
    public List<string> passingMovie;
}

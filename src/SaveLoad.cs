/*
 * Moves game state between the static fields of Common and JSON files in
 * Application.persistentDataPath, using Unity's JsonUtility. Settings and the lists of passed
 * scenes, messages, pictures and movies go to one shared System.bin. Each slot's scene position,
 * display and sound state, flags and backlog go to its own named .bin file. Loaded data is copied
 * back into Common, and the scene name is re-suffixed for the current language. The static
 * SaveData and systemSaveData fields hold the last object written or read, and isExistData
 * overwrites SaveData as it checks a slot.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.RegularExpressions;
using UnityEngine;

public class SaveLoad : MonoBehaviour {
	
	/// <summary>
	/// システムデーター保存
	/// </summary>
	static public void saveSystemData() {

		// Nothing is written while Common.isPlayReCollectionMode is set, so settings changed in
		// that mode are not persisted by this call.
		if (Common.isPlayReCollectionMode) {
			return;
		}
		
		systemSaveData = new SaveSystemData();	
		
		systemSaveData.language     = WAdvSystem.instance.language;
		systemSaveData.messageSpeed = Common.messageSpeed;
		systemSaveData.autoMessageSpeed = Common.autoMessageSpeed;
		
		systemSaveData.isNoReadSkip = Common.isNoReadSkip;
		systemSaveData.isUseEffect = Common.isUseEffect;
		systemSaveData.isSelectSkip = Common.isSelectSkip;
		
		systemSaveData.bgmVolume = Common.bgmVolume;
		systemSaveData.voiceVolume = Common.voiceVolume;
		systemSaveData.seVolume = Common.seVolume;
		
		systemSaveData.textWindowOpacity = Common.textWindowOpacity;
		
		systemSaveData.autoSaveNo = Common.autoSaveNo;
		
		systemSaveData.savepage = Common.savepage;
		
		// Each list is copied element by element into a new list, so the saved object does not
		// share list instances with Common.
		systemSaveData.passingScene = new List<string>();
		for (int i=0; i<Common.passingScene.Count; i++) {
			systemSaveData.passingScene.Add( Common.passingScene[i] );
		}
		systemSaveData.passingMessage = new List<string>();
		for (int i=0; i<Common.passingMessage.Count; i++) {
			systemSaveData.passingMessage.Add( Common.passingMessage[i] );
		}

		systemSaveData.passingPicture = new List<string>();
		for (int i=0; i<Common.passingPicture.Count; i++) {
			systemSaveData.passingPicture.Add( Common.passingPicture[i] );
		}

		systemSaveData.passingMovie = new List<string>();
		for (int i=0; i<Common.passingMovie.Count; i++) {
			systemSaveData.passingMovie.Add( Common.passingMovie[i] );
		}

		// The file is overwritten whole, and although it is named .bin it holds plain JSON text.
		File.WriteAllText(systemSaveDataFname, JsonUtility.ToJson(systemSaveData));
		Debug.Log("<color=lime>SYSTWM_DATA SAVE:"+systemSaveDataFname+"</color>");

							
	}
	
	/// <summary>
	/// システムデーターロード
	/// </summary>
	static public void loadSystemData() {
		// With no System.bin, only the four passing lists are reset to empty; every other setting
		// in Common keeps the value it already had.
		if (File.Exists(systemSaveDataFname)==false) {
			Common.passingScene = new List<string>();
			Common.passingMessage = new List<string>();
			Common.passingPicture = new List<string>();
			Common.passingMovie = new List<string>();
			return;
		}
		systemSaveData = JsonUtility.FromJson<SaveSystemData>(File.ReadAllText(systemSaveDataFname));

		// languageSceneName, used by loadData, reads this language, so a later loadData resumes
		// scenes with the suffix restored here.
		WAdvSystem.instance.language = systemSaveData.language;
		
		Common.messageSpeed = systemSaveData.messageSpeed;
		Common.autoMessageSpeed = systemSaveData.autoMessageSpeed;
	
		Common.isNoReadSkip = systemSaveData.isNoReadSkip;
		Common.isUseEffect = systemSaveData.isUseEffect;
		Common.isSelectSkip = systemSaveData.isSelectSkip;
		
		Common.bgmVolume = systemSaveData.bgmVolume;
		Common.voiceVolume = systemSaveData.voiceVolume;
		Common.seVolume = systemSaveData.seVolume;
		
		Common.textWindowOpacity = systemSaveData.textWindowOpacity;
		
		Common.autoSaveNo = systemSaveData.autoSaveNo;
		
		Common.savepage = systemSaveData.savepage;		
		
		Common.passingScene = new List<string>();
		for (int i=0; i<systemSaveData.passingScene.Count; i++) {
			Common.passingScene.Add( systemSaveData.passingScene[i] );
		}

		Common.passingMessage = new List<string>();
		for (int i=0; i<systemSaveData.passingMessage.Count; i++) {
			Common.passingMessage.Add( systemSaveData.passingMessage[i] );
		}

		Common.passingPicture = new List<string>();
		for (int i=0; i<systemSaveData.passingPicture.Count; i++) {
			Common.passingPicture.Add( systemSaveData.passingPicture[i] );
		}

		Common.passingMovie = new List<string>();
		for (int i=0; i<systemSaveData.passingMovie.Count; i++) {
			Common.passingMovie.Add( systemSaveData.passingMovie[i] );
		}
						
	}
	
	/// <summary>
	/// データー保存
	/// </summary>
	static public void saveData(string fname) {

		// In that mode a slot save returns before any file or Common.saveFileString is touched.
		if (Common.isPlayReCollectionMode) {
			return;
		}

		// A file name such as "data4" becomes "<persistentDataPath>/data4.bin"; loadData and
		// isExistData build the same path.
		string saveFileName = Application.persistentDataPath + "/" + fname + ".bin";

		SaveData = new SaveData();
				
		DateTime dt  = DateTime.Now;
		// The parts are not zero-padded, so a time of 9:07:03 is stored as "9:7:3" after the date.
		SaveData.saveDate = dt.Year.ToString() + "/" + dt.Month.ToString() + "/" + dt.Day.ToString() + " "
			+ dt.Hour.ToString() + ":" + dt.Minute.ToString() + ":" + dt.Second.ToString();
		// The current Common.advData.message is stored as saveMessage, which isExistData later
		// copies into Common.saveInfo.message.
		SaveData.saveMessage = Common.advData.message;
		
		SaveData.nowSceneName = Common.nowSceneName;
		SaveData.nowSceneLineNo = Common.nowSceneLineNo;
				
		SaveData.messageWindowType = Common.messageWindowType;			
		
		SaveData.bgName = Common.bgName;
				
		SaveData.bustUpName = Common.bustUpName;
		SaveData.bustUpAnime = Common.bustUpAnime;
		SaveData.bustUpScript = Common.bustUpScript;
		
		SaveData.touchCount = Common.touchCount;
		
		SaveData.bgmName = Common.bgmName;
		SaveData.seLoopName = Common.seLoopName;
		
		SaveData.movieName = Common.movieName;
		SaveData.movieScriptName = Common.movieScriptName;
		
		SaveData.m001_04Flag = Common.m001_04Flag;
		
		SaveData.m001_00_mune2Flag = Common.m001_00_mune2Flag;
		SaveData.m001_00_kokan2Flag = Common.m001_00_kokan2Flag;
		
		SaveData.isEjaculationButton = Common.isEjaculationButton;
		SaveData.ejaculationJumpScene = Common.ejaculationJumpScene;
		SaveData.isEjaculationButtonMode = Common.isEjaculationButtonMode;
		
		// The backlog goes into a new list, so entries added to Common.historyData after the save
		// don't change the stored list.
		SaveData.historyData = new List<HistoryData>();
		for (int i=0; i<Common.historyData.Count; i++) {
			SaveData.historyData.Add( Common.historyData[i] );
		}
		
		string json = JsonUtility.ToJson(SaveData);		
		File.WriteAllText(saveFileName, json);
		Debug.Log("<color=lime>DATA SAVE:"+saveFileName+"</color>");
		Debug.Log("json:"+json);
				
		// Common.saveFileString records the full path of the last slot written.
		Common.saveFileString = saveFileName; 

	}
	
	/// <summary>
	/// データーロード
	/// </summary>
	static public void loadData(string fname) {
				
		string readFileName = Application.persistentDataPath + "/" + fname + ".bin";

		// A missing file leaves Common untouched and raises no error.
		if (File.Exists(readFileName)==false) {
			return;
		}
			
		SaveData = JsonUtility.FromJson<SaveData>(File.ReadAllText(readFileName));

		// The stored name passes through languageSceneName, so "m001_zh" loaded with language "en"
		// resumes at "m001_en".
		Common.nowSceneName = languageSceneName(SaveData.nowSceneName);
		Common.nowSceneLineNo = SaveData.nowSceneLineNo;
		
		Common.messageWindowType = SaveData.messageWindowType;
		
		Common.bgName = SaveData.bgName;
		
		Common.bustUpName = SaveData.bustUpName;
		Common.bustUpAnime = SaveData.bustUpAnime;
		Common.bustUpScript = SaveData.bustUpScript;
		
		Common.touchCount = SaveData.touchCount;
		
		Common.bgmName = SaveData.bgmName;
		Common.seLoopName = SaveData.seLoopName;
		
		Common.movieName = SaveData.movieName;
		Common.movieScriptName = SaveData.movieScriptName;
		
		Common.m001_04Flag = SaveData.m001_04Flag;
		
		Common.m001_00_mune2Flag = SaveData.m001_00_mune2Flag;
		Common.m001_00_kokan2Flag = SaveData.m001_00_kokan2Flag;
		
		Common.isEjaculationButton = SaveData.isEjaculationButton;
		Common.ejaculationJumpScene = SaveData.ejaculationJumpScene;
		Common.isEjaculationButtonMode = SaveData.isEjaculationButtonMode;
		
		// Common.historyData is replaced rather than appended to, so after loading it holds only
		// the save's entries.
		Common.historyData = new List<HistoryData>();
		for (int i=0; i<SaveData.historyData.Count; i++) {
			Common.historyData.Add( SaveData.historyData[i] );
		}
		
	}
	
	
	/// <summary>
	/// The scene name without its language suffix.
	/// </summary>
	static public string baseSceneName(string sceneName) {
		// Any language suffix is removed, so a scene saved as "m001_en" becomes "m001".
		Match match = Regex.Match(sceneName, "^(.*)(_en|_zh|_cn)$");
		// Group 1 is greedy but must leave one suffix to match, so "a_en_zh" becomes "a_en"; only
		// the last suffix is removed.
		if (match.Success == true)
		{
		    sceneName = match.Groups[1].Value;
		}
		return sceneName;
	}

	/// <summary>
	/// The scene's name in the current language.
	/// </summary>
	static public string languageSceneName(string sceneName) {
		// A "_cn" name is stripped but never rebuilt, so "m001_cn" becomes "m001" under any
		// language other than "en" or "zh".
		string baseName = baseSceneName(sceneName);
		// The suffix is rebuilt for the current language: "m001" becomes "m001_en" for "en",
		// "m001_zh" for "zh", and plain "m001" for any other value.
		return WAdvSystem.instance.language switch
		{
		    "en" => baseName + "_en",
		    "zh" => baseName + "_zh",
		    _ => baseName
		};
	}
	
	/// <summary>
	/// データー保存されているかのチェック
	/// </summary>
	static public bool isExistData(string fname) {
		
		// isExist is cleared first, so a missing file leaves the slot marked empty in
		// Common.saveInfo.
		Common.saveInfo.isExist = false;
			
		string readFileName = Application.persistentDataPath + "/" + fname + ".bin";

		if (File.Exists(readFileName)==false) {
			return false;
		}
	                	
		// The whole save is parsed only to read its date and message, and the result replaces the
		// static SaveData.
		SaveData = JsonUtility.FromJson<SaveData>(File.ReadAllText(readFileName));
					
		Common.saveInfo.isExist = true;
		Common.saveInfo.saveDate = SaveData.saveDate;
		Common.saveInfo.screenShotFname = "仮";
		Common.saveInfo.message = SaveData.saveMessage;
		
		return true;
		
	}
	
	static public SaveSystemData systemSaveData;
	/// <summary>
	/// The path is built once, when the class's static fields are initialized, and both system-data
	/// methods share it.
	/// </summary>
	static string systemSaveDataFname = Application.persistentDataPath+"/System.bin";	
		
	static public SaveData SaveData;
	
}

/*
 * Drives the save/load screen from per-frame input flags held in Common. FixedUpdate moves a
 * cursor over a 3x3 grid of nine slots, switches between two manual pages and an auto page, and
 * opens a yes/no confirm dialog. getSaveDataInfo fills three nine-entry lists for files
 * data0–data8, data9–data17 and data18–data26. setUpUI redraws titles, page buttons, slot states
 * and dates, then refreshes the cursor and the selected slot's text and preview image. The lists
 * are indexed by slot, so InitSave or InitLoad must fill them before FixedUpdate checks any slot.
 */
using System.IO;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Networking;
using TMPro;

/// <summary>
/// セーブ・ロード画面を制御する
/// </summary>
public class SaveLoadCtrl : MonoBehaviour
{
	// Content to draw a save/load button
	[Header("Sollelin System")]
	[SerializeField] private WAdvSystem wAdvSystemCtrl;		//Wingarシステム

	// SAVE or LOAD
	[Header("SAVE or LOAD")]
	[SerializeField] private GameObject loadTitleObject;
	[SerializeField] private GameObject saveTitleObject;

	// Selection dialog
	[Header("SELECT")]
	[SerializeField] private GameObject selectObject;            //セレクトダイヤログ全体
	[SerializeField] private GameObject selectLoadObject;          //「ロードしますか？」
	[SerializeField] private GameObject selectOverwriteObject;     //「上書きしますか？」
	[SerializeField] private ButtonControl yesButton;		       //「はい」ボタン
	[SerializeField] private ButtonControl noButton;		       //「やめる」ボタン

	// Page select button
	[Header("PAGE BUTTON")]
	[SerializeField] private ButtonControl page1ButtonCtrl;	//ページ1切り替えボタン
	[SerializeField] private ButtonControl page2ButtonCtrl; //ページ２切り替えボタン
	[SerializeField] private ButtonControl autoButtonCtrl;	//オートボタン
	[SerializeField] private GameObject autoButtonObject;	//オートボタン(エディタで非表示を管理するため)

	// save button and save data
	[Header("SAVE DATA")]
	[SerializeField] private SaveLoadButtonControl[] btnCtrl;
	/// <summary>
	/// One date label per slot, blanked for empty slots in setUpUI.
	/// </summary>
	[SerializeField] private TextMeshProUGUI[] infoTimeMes;
	/// <summary>
	/// Shows the saved message of the currently selected slot.
	/// </summary>
	[SerializeField] private TextMeshProUGUI infoMes;

	// Preview screenshot display part
	[Header("CAPTURE SCREEN")]
	[SerializeField] private Image screenImage;
	/// <summary>
	/// Parent of the preview image; hidden whenever no preview is shown.
	/// </summary>
	[SerializeField] private GameObject screenImageObject;

	// list for save data
	private List<SaveInfoData> page1List = new List<SaveInfoData>();
	private List<SaveInfoData> page2List = new List<SaveInfoData>();
	/// <summary>
	/// Each list holds exactly nine entries once getSaveDataInfo has run; they are replaced, not
	/// cleared, on each reload.
	/// </summary>
	private List<SaveInfoData> autoList = new List<SaveInfoData>();
	/// <summary>
	/// File names are this prefix plus a global slot number: page 1 uses 0–8, page 2 uses 9–17,
	/// auto uses 18–26.
	/// </summary>
	private string saveFname = "data";  //セーブ・ロードファイル名再構築
	// 画像ファイルを開くときのファイル名
	private int screenShotNo;

	void Start()
	{}
	/// <summary>
	/// The else-if chain below handles at most one key per step, in the order F1, F2, F3, arrows,
	/// Enter, Esc.
	/// </summary>
	void FixedUpdate()
	{
		//通常モード以外 return
		if(Common.advSceneType != Common.nextAdvSceneType){return;}
		// Base preview number per page: 0, 9 or 18; setSelectDataInfo recomputes it the same way.
		switch(Common.savepage)
		{
			case (int)SAVEPAGE.PAGE1: 
				screenShotNo = 0; 
				break;
			case (int)SAVEPAGE.PAGE2: 
				screenShotNo = 9; 
				break;
			case (int)SAVEPAGE.AUTO: 
				screenShotNo = 18; 
				break;
		}
		// Common.saveLoadCsol は 0～8
		var no = Common.saveLoadCsol;
		// 現在選択しているセーブ箇所を保存しておく
		Common.savecsol = no;

		// セーブ箇所がないところにフォーカスを合わせた場合は、情報を空にする
		if (Common.isSaveMode)
		{
			// セーブ箇所を保存しておく
			var saveNo = no;
			// Returning here also skips every key below for this step, so a save-mode auto page
			// takes no input at all.
			if (Common.savepage == (int)SAVEPAGE.AUTO) return; // オートセーブのページではセーブを行わない
			if (Common.savepage == (int)SAVEPAGE.PAGE2) no += 9; // ページ2を選択した場合
			// isSaveDataExist picks the list by the current page, so it takes the page-local index
			// saveNo, not the page-offset no.
			if (!isSaveDataExist(saveNo))
			{
				// Runs every step, so an empty slot's info stays blank even if something else
				// filled it.
				infoMes.text = "";
				screenImage.sprite = null; // 画像を空にする
				screenImageObject.SetActive(false); // 画像を非表示にする
			}
		}
		else // ロードモードの場合
			// セーブデータがない箇所はInfoを空欄にする(再生して戻ってきてもきれいな状態ができるように)
			if (!isSaveDataExist(no))
			{
				// In load mode no is still page-local (0–8), which matches the list
				// isSaveDataExist picks for the current page.
				infoMes.text = "";
				screenImage.sprite = null; // 画像を空にする
				screenImageObject.SetActive(false); // 画像を非表示にする
			}
		// セーブ・ロードのページ切り替えボタン処理
		if (Common.keyF1)
		{
			// Page change redraws everything; the preview is reloaded for Common.savecsol on the
			// new page.
			wAdvSystemCtrl.seClick();
			Common.savepage = (int)SAVEPAGE.PAGE1;
			setUpUI();
		}
		else if (Common.keyF2)
		{
			wAdvSystemCtrl.seClick();
			Common.savepage = (int)SAVEPAGE.PAGE2;
			setUpUI();
		}
		else if (Common.keyF3) // ロードモードのときだけ
		{
			// F3 is ignored in save mode, so the auto page is reachable only when loading.
			if (!Common.isSaveMode)
			{
				wAdvSystemCtrl.seClick();
				Common.savepage = (int)SAVEPAGE.AUTO;
				setUpUI();
			}
		}
		// 以下は選択欄を動かす処理
		else if (Common.keyUp)
		{
			wAdvSystemCtrl.seMouseOver();
			// With the dialog open, Up picks Yes and Down picks No; the slot cursor does not move.
			if (Common.isDialogDisp)        // ダイヤログモードなら
			{
				Common.dialogCsol = (int)DIALOG_CSOL.YES;
				dialogButtonSet();
			}
			else
			{
				// Up wraps from the top row to the same column of the bottom row, e.g. 1 becomes
				// 7; otherwise it subtracts 3, e.g. 5 becomes 2.
				if (0 == Common.saveLoadCsol) { Common.saveLoadCsol = 6; }
				else if (1 == Common.saveLoadCsol) { Common.saveLoadCsol = 7; }
				else if (2 == Common.saveLoadCsol) { Common.saveLoadCsol = 8; }
				else { Common.saveLoadCsol -= 3; }
			}
			// Runs even with the dialog open, so the slot highlight and preview are refreshed on
			// every arrow key.
			setCursol();
			setSelectDataInfo(Common.saveLoadCsol);
		}
		else if (Common.keyDown)
		{
			wAdvSystemCtrl.seMouseOver();
			if (Common.isDialogDisp)
			{
				Common.dialogCsol = (int)DIALOG_CSOL.NO;   // ダイヤログモードなら
				dialogButtonSet();
			}
			else
			{
				// Down wraps from the bottom row to the top, e.g. 7 becomes 1; otherwise it adds
				// 3, e.g. 4 becomes 7.
				if (6 == Common.saveLoadCsol) { Common.saveLoadCsol = 0; }
				else if (7 == Common.saveLoadCsol) { Common.saveLoadCsol = 1; }
				else if (8 == Common.saveLoadCsol) { Common.saveLoadCsol = 2; }
				else { Common.saveLoadCsol += 3; }
			}
			setCursol();
			setSelectDataInfo(Common.saveLoadCsol);
		}
		else if (Common.keyLeft)
		{
			wAdvSystemCtrl.seMouseOver();
			if (false == Common.isDialogDisp)
			{
				// Left wraps within the row, e.g. 3 becomes 5; otherwise it subtracts 1.
				if (0 == Common.saveLoadCsol) { Common.saveLoadCsol = 2; }
				else if (3 == Common.saveLoadCsol) { Common.saveLoadCsol = 5; }
				else if (6 == Common.saveLoadCsol) { Common.saveLoadCsol = 8; }
				else { Common.saveLoadCsol -= 1; }
			}
			setCursol();
			setSelectDataInfo(Common.saveLoadCsol);
		}
		else if (Common.keyRight)
		{
			wAdvSystemCtrl.seMouseOver();
			if (false == Common.isDialogDisp)
			{
				// Right wraps within the row, e.g. 5 becomes 3; otherwise it adds 1.
				if (2 == Common.saveLoadCsol) { Common.saveLoadCsol = 0; }
				else if (5 == Common.saveLoadCsol) { Common.saveLoadCsol = 3; }
				else if (8 == Common.saveLoadCsol) { Common.saveLoadCsol = 6; }
				else { Common.saveLoadCsol += 1; }
			}
			setCursol();
			setSelectDataInfo(Common.saveLoadCsol);
		}
		else if (Common.keyEnter)
		{
			wAdvSystemCtrl.seClick();
			// 編集終了モードにして値を確定する。
			if (Common.isDialogDisp)
			{
				// Enter with the dialog open acts on whichever choice is highlighted.
				if ((int)DIALOG_CSOL.YES == Common.dialogCsol) { onYesTap(); }
				else { onNoTap(); }
			}
			// セレクトモードなら
			else
			{
				// セーブ箇所を保存しておく
				no = Common.saveLoadCsol;
				var saveNo = no;
				Common.savecsol = saveNo;

				if (Common.isSaveMode)
				{
					if (Common.savepage == (int)SAVEPAGE.AUTO) return; // オートセーブのページではセーブを行わない

					// Global slot number, e.g. page 2 slot 4 gives 13, which names the file data13
					// and the screenshot number 13.
					if (Common.savepage == (int)SAVEPAGE.PAGE2) no += 9;
					Common.saveDataNo = no;

					// The existence check takes the page-local saveNo, not the global number.
					if (isSaveDataExist(saveNo))	// すでに存在したら
					{
						openSelectDialog();		// 「セーブを上書きしますか？」と確認ダイアログを開く。
					}
					else
					{
						// An empty slot is written without confirmation: data file, system data,
						// then screenshot, and refreshUI reloads the lists and jumps to the newest
						// save's page.
						SaveLoad.saveData("data" + Common.saveDataNo);
						SaveLoad.saveSystemData();

						// セーブと同時に画像も撮る
						Common.screenShotSet(Common.saveDataNo);

						refreshUI();
					}
				}
				else if (isSaveDataExist(no))
				{
					// Load target is page offset plus slot, e.g. auto slot 2 gives 20; loading
					// itself waits for Yes in the dialog.
					if (Common.savepage == (int)SAVEPAGE.PAGE1){
						Common.saveDataNo = no;
					}
					if(Common.savepage == (int)SAVEPAGE.PAGE2){
						Common.saveDataNo = 9 + no;
					}
					if(Common.savepage == (int)SAVEPAGE.AUTO){
						Common.saveDataNo = 18 + no;
					}
					openSelectDialog();			// 「ロードしますか？」と確認ダイアログを開く。
				}
			}
		}
		else if (Common.keyEsc)
		{
			// Esc closes an open dialog first and only leaves the screen when no dialog is shown.
			if (Common.isDialogDisp)
			{
				wAdvSystemCtrl.seCancel();
				closeSelectDialog();
			}
			else
			{
				// Once a return to title is under way, further Esc presses do nothing, not even
				// the cancel sound.
				if (Common.titleMode == TITLE_MODE.TO_TITLE) 
				{
					return;
				}
				else
				{
					wAdvSystemCtrl.seCancel();
				}

                // From the title system mode the title transition starts with its counter reset;
                // otherwise the next scene is set back to the adventure scene.
                if (Common.systemMode == SYSTEM_MODE.TITLE){
					Common.titleMode  = TITLE_MODE.TO_TITLE;
					Common.titleCount = 0;
                }else{
					Common.nextAdvSceneType = ADVENTURE_SCENE_TYPE.ADVENTURE;
					Common.sceneOpenCo = 0; //0フレーム目で読まれないように
                }
			}
		}
	}

	/// <summary>
	/// Kept as a separate entry point that redraws the Yes/No highlight from Common.dialogCsol.
	/// </summary>
	public void dialogButtonSet()
	{
		setCursolYesNo();
	}


	/// <summary>
	/// Initialization (in save mode)
	/// セーブ画面初期化
	/// </summary>
	public void InitSave()
	{
		// Mode flags are set before setUpUI because it reads isSaveMode; the current page is kept,
		// unlike in InitLoad.
		Common.isSaveMode = true;        // セーブモード
		Common.isDialogDisp = false;     // ダイアログ非表示
		getSaveDataInfo();
		setUpUI();
		autoButtonObject.SetActive(false);
		Debug.Log("### INIT SAVE Common.isDialogDisp:" + Common.isDialogDisp);
	}

	/// <summary>
	/// Initialization (when loading)
	/// 　ロード画面初期化
	/// </summary>
	public void InitLoad()
	{
		// Unlike InitSave, this jumps to the page holding the newest manual save before drawing.
		Common.isDialogDisp = false;     //ダイアログ非表示
		autoButtonObject.SetActive(true); //オート(エディタ制御)
		Common.isSaveMode = false;       // ロードモード
		getSaveDataInfo();
		changeNewDataPage();
		setUpUI();
		Debug.Log("### INIT LOAD Common.isDialogDisp:" + Common.isDialogDisp);
	}

	/// <summary>
	/// Data save complete (refresh UI)
	/// 　データセーブ完了(UI更新)
	/// </summary>
	public void refreshUI()
	{
		// Lists are reloaded first because changeNewDataPage and setUpUI both read them.
		getSaveDataInfo();
		changeNewDataPage();
		setUpUI();
	}

	/// <summary>
	/// Move to the page containing the latest data
	/// 	最新のデータが入っているページに移動
	/// </summary>
	private void changeNewDataPage()
	{
		// Finds the newest of the 18 manual slots by parsing saveDate; only a strictly newer date
		// replaces the pick, so on equal dates the lower slot wins. Auto slots are not considered.
		var list = page1List;
		int newIndex = -1;
		string newDate = "";

		// 1ページ目
		list = page1List;
		for (int i = 0; i < 9; i++)
		{
			if(list[i].isExist){
				if(newIndex == -1)
				  {newIndex = i; newDate = list[i].saveDate;}
				else if(System.DateTime.Parse(newDate) < System.DateTime.Parse(list[i].saveDate))
				  {newIndex = i; newDate = list[i].saveDate;}
			}
		}
		// 2ページ目
		list = page2List;
		for (int i = 0; i < 9; i++)
		{
			if(list[i].isExist){
				if(newIndex == -1)
				  {newIndex = 9 + i; newDate = list[i].saveDate;}
				else if(System.DateTime.Parse(newDate) < System.DateTime.Parse(list[i].saveDate))
				  {newIndex = 9 + i; newDate = list[i].saveDate;}
			}

    		// After the last pass, a pick of 9–17 selects page 2; any other pick, including -1
    		// when no slot exists, selects page 1. For example, a newest save in page-2 slot 0
    		// gives 9 and page 2.
    		Common.savepage = (int)SAVEPAGE.PAGE1;
    		if (newIndex >= 9 && newIndex < 18) Common.savepage = (int)SAVEPAGE.PAGE2;
    	} 
	}
	/// <summary>
	/// UI display for the entire screen
	/// </summary>
	public void setUpUI()
	{
		// Only one of the two title objects is shown, chosen by mode.
		loadTitleObject.SetActive(!Common.isSaveMode);
		saveTitleObject.SetActive(Common.isSaveMode);

		page1ButtonCtrl.set(Common.savepage == (int)SAVEPAGE.PAGE1 ? BUTTON_STATUS.CLICK : BUTTON_STATUS.NORMAL);
		page2ButtonCtrl.set(Common.savepage == (int)SAVEPAGE.PAGE2 ? BUTTON_STATUS.CLICK : BUTTON_STATUS.NORMAL);
		autoButtonCtrl.set(Common.savepage == (int)SAVEPAGE.AUTO ? BUTTON_STATUS.CLICK : BUTTON_STATUS.NORMAL);

    	// 最新データ書き込み箇所の検出
		var list = page1List;
      	// On the auto page the newest slot is searched among auto slots only; otherwise among all
      	// 18 manual slots.
      	int newIndex = -1;
      	string newDate = "";
      	if(Common.savepage == (int)SAVEPAGE.AUTO){
			// オートロードのみ検出
			list = autoList;
			for (int i = 0; i < 9; i++)
			{
				if(list[i].isExist){
					if(newIndex == -1)
					  {newIndex = i; newDate = list[i].saveDate;}
					else if(System.DateTime.Parse(newDate) < System.DateTime.Parse(list[i].saveDate))
					  {newIndex = i; newDate = list[i].saveDate;}
				}
			}
	  	// 通常ロードの場合は、
		}else{
			// ページ１
			list = page1List;
			for (int i = 0; i < 9; i++)
			{
				if(list[i].isExist){
					if(newIndex == -1)
					  {newIndex = i; newDate = list[i].saveDate;}
					else if(System.DateTime.Parse(newDate) < System.DateTime.Parse(list[i].saveDate))
					  {newIndex = i; newDate = list[i].saveDate;}
				}
			}
			// ページ2
			list = page2List;
			for (int i = 0; i < 9; i++)
			{
				if(list[i].isExist){
					if(newIndex == -1)
					  {newIndex = 9 + i; newDate = list[i].saveDate;}
					else if(System.DateTime.Parse(newDate) < System.DateTime.Parse(list[i].saveDate))
					  {newIndex = 9 + i; newDate = list[i].saveDate;}
				}
			}
			// 選択中のページを見てそこに表示できるようにする
			if(Common.savepage == (int)SAVEPAGE.PAGE1 && newIndex >= 9) newIndex = -1;
			if(Common.savepage == (int)SAVEPAGE.PAGE2 && newIndex < 9) newIndex = -1;
			// Converts a page-2 pick to page-local, e.g. global 12 becomes 3; a -1 becomes -10,
			// which still matches no slot.
			if(Common.savepage == (int)SAVEPAGE.PAGE2) newIndex -= 9; // ページ指定を渡す場合は差し引きが必要
		}

      	switch(Common.savepage){
      		case (int)SAVEPAGE.PAGE1: list = page1List; break;
      		case (int)SAVEPAGE.PAGE2: list = page2List; break;
      		case (int)SAVEPAGE.AUTO: list = autoList; break;
      	}

    	for (int i = 0; i < 9; i++)
		{
			// Status 0 means empty, 1 saved, 2 the newest save, shown only on the page that holds
			// it.
			int status = 0;
			if(list[i].isExist)
			{
			  status = 1;
			  if(i == newIndex) status = 2;
			}
    		btnCtrl[i].setStatus(status);
			infoTimeMes[i].text = list[i].isExist ? list[i].saveDate : "";
    	}

		// The preview follows Common.savecsol, the slot recorded by FixedUpdate.
		setCursol();
		setSelectDataInfo(Common.savecsol);
	}
	/// <summary>
	/// 「はい」「やめる」の位置を設定する。
	/// </summary>
	public void setCursolYesNo()
	{
		// Any value other than YES highlights the No button.
		if ((int)DIALOG_CSOL.YES == Common.dialogCsol)
		{
			yesButton.set(BUTTON_STATUS.SELECTED);
			noButton.set(BUTTON_STATUS.NORMAL);
		}
		else
		{
			yesButton.set(BUTTON_STATUS.NORMAL);
			noButton.set(BUTTON_STATUS.SELECTED);
		}
	}

	/// <summary>
	/// Select display color calculation
	/// </summary>
	public void setCursol()
	{
		var list = page1List;
		switch(Common.savepage)
		{
			case (int)SAVEPAGE.PAGE1: list = page1List; break;
			case (int)SAVEPAGE.PAGE2: list = page2List; break;
			case (int)SAVEPAGE.AUTO: list = autoList; break;
		}

		// All nine buttons are reset before one is selected, so a cursor outside 0–8 leaves none
		// highlighted.
		for (int i = 0; i < 9; i++)
		{
			btnCtrl[i].set(SaveLoadButtonControl.BUTTON_STATUS.NORMAL);
			if (Common.saveLoadCsol == i)
			{
				btnCtrl[i].set(SaveLoadButtonControl.BUTTON_STATUS.SELECTED);
			}
		}
	}

	/// <summary>
	/// 選択中のところの説明文章を指定する
	/// </summary>
	/// <param name="selectNo"></param>
	public void setSelectDataInfo(int selectNo)
	{
		// ページでの切り替えも
		screenShotNo = 0;
		// A preview still loading for the slot before is dropped, so it can't replace this one.
		StopAllCoroutines();
		// Page-2 slot 5 gives preview number 9 + 5 = 14, read from save14.png.
		List<SaveInfoData> list = page1List;
		switch(Common.savepage){
			case (int)SAVEPAGE.PAGE1: list = page1List; screenShotNo = 0; break;
			case (int)SAVEPAGE.PAGE2: list = page2List; screenShotNo = 9; break;
			case (int)SAVEPAGE.AUTO: list = autoList; screenShotNo = 18; break;
		}
		// 配列の管轄外に飛ばないようにしないと落ちるので
		if (selectNo >= 0 && selectNo < 9 && list[selectNo].isExist)
		{
			// Text is set right away; the image appears only when DownloadTexture finishes.
			infoMes.text = list[selectNo].message;
			screenShotNo += selectNo;

			StartCoroutine(DownloadTexture());
		}
		else {
			// Empty or out-of-range slots clear text and image at once, without starting a
			// coroutine.
			infoMes.text = "";
			screenImage.sprite = null; // 画像を空にする
			screenImageObject.SetActive(false); // 画像を非表示にする
		}


	}


	/// <summary>
	/// save data info read
	/// </summary>
	private void getSaveDataInfo()
	{
		// ページ１を単独で処理
		page1List = new List<SaveInfoData>();
		// SaveLoad.isExistData puts its result into the shared Common.saveInfo, so each field is
		// copied into a new object right after the call, before the next call replaces it.
		for (int i = 0; i < 9; i++)
		{
			// セーブファイル名
			string fName = saveFname + i;

			SaveLoad.isExistData(fName);

			SaveInfoData saveData = new SaveInfoData();
			saveData.isExist = Common.saveInfo.isExist;
			saveData.saveDate = Common.saveInfo.saveDate;
			saveData.screenShotFname = Common.saveInfo.screenShotFname;
			saveData.message = Common.saveInfo.message;

			page1List.Add(saveData);
		}
		// ページ２を単独で処理
		page2List = new List<SaveInfoData>();
		for (int i = 0; i < 9; i++)
		{
			// セーブファイル名
			string fName = saveFname + (9 + i);

			SaveLoad.isExistData(fName);

			SaveInfoData saveData = new SaveInfoData();
			saveData.isExist = Common.saveInfo.isExist;
			saveData.saveDate = Common.saveInfo.saveDate;
			saveData.screenShotFname = Common.saveInfo.screenShotFname;
			saveData.message = Common.saveInfo.message;

			page2List.Add(saveData);
		}
		// オートセーブ
		autoList = new List<SaveInfoData>();
		for (int i = 0; i < 9; i++)
		{
			// セーブファイル名
			string fName = saveFname + (18 + i);

			SaveLoad.isExistData(fName);

			SaveInfoData saveData = new SaveInfoData();
			saveData.isExist = Common.saveInfo.isExist;
			saveData.saveDate = Common.saveInfo.saveDate;
			saveData.screenShotFname = Common.saveInfo.screenShotFname;
			saveData.message = Common.saveInfo.message;

			autoList.Add(saveData);
		}
	}

	// 画像ダウンロード＆読み込み＆テクスチャ作成
	public IEnumerator DownloadTexture()
	{
		// screenShotNo is read once here at the start, so the value set just before StartCoroutine
		// decides which file loads.
		string path = Path.Combine(Application.persistentDataPath, "save" + screenShotNo + ".png");
		if (File.Exists(path))
		{
			// web request用に修正
			path = "file://" + path;

			using (UnityWebRequest www = UnityWebRequestTexture.GetTexture(path)) {

                // wait for finishing request
				yield return www.SendWebRequest();

				// error check
				if(www.isNetworkError || www.isHttpError){
					// On error the previous sprite and visibility are left as they were.
					Debug.Log(www.error);
					yield break; // script ends here
				}

				// get downloaded texture
				Texture2D texture = DownloadHandlerTexture.GetContent(www);

				// make sprite from texture
				Sprite sprite = Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height), Vector2.zero);
				screenImage.sprite = sprite;

				screenImageObject.SetActive(true); // 画像を表示する
			}
		}
		else
		{
			screenImage.sprite = null; // 画像を空にする
			screenImageObject.SetActive(false); // 画像を非表示にする
		}
	}


	/// <summary>
	/// 選択確認ダイアログを開く。
	/// </summary>
	public void openSelectDialog()
	{
		// ダイアログを開く。
		selectObject.SetActive(true);
		// The prompt shown depends on mode: the load question when loading, the overwrite question
		// when saving.
		selectLoadObject.SetActive(!Common.isSaveMode);
		selectOverwriteObject.SetActive(Common.isSaveMode);
		Common.isDialogDisp = true;
		Common.isPlayReCollectionMode = false; // ダイアログ表示中は鑑賞モードを解除
		// ダイアログの「はい」「やめる」カーソルポジション初期化
		Common.dialogCsol = (int)DIALOG_CSOL.YES;
		dialogButtonSet();
	}

	/// <summary>
	/// 選択確認ダイアログを閉じる。
	/// </summary>
	public void closeSelectDialog()
	{
		// The flag is cleared so arrow keys and Enter return to moving over the slots.
		Common.isDialogDisp = false;
		// ダイアログ非表示。
		selectObject.SetActive(false);
	}

	/// <summary>
	/// セーブデータが存在しているかを返す。
	/// </summary>
	public bool isSaveDataExist(int no)
	{
		// no must be page-local 0–8; the list is chosen from the current page, and the indexer
		// throws outside that range.
		var list = page1List;
		switch(Common.savepage)
		{
			case (int)SAVEPAGE.PAGE1: list = page1List; break;
			case (int)SAVEPAGE.PAGE2: list = page2List; break;
			case (int)SAVEPAGE.AUTO: list = autoList; break;
		}

		return list[no].isExist;
	}
	/// <summary>
	/// 「はい」押下。
	/// </summary>
	public void onYesTap()
	{
		// The dialog is closed before the action, and in load mode BGM stops first; the first slot
		// button performs the action, and the slot chosen was stored earlier in Common.saveDataNo.
		closeSelectDialog();

		if (!Common.isSaveMode)
		{
			wAdvSystemCtrl.bgmStop();		//ロードの場合はBGM停止 
		}
		// 実行。
		btnCtrl[0].onYesTap();
	}

	/// <summary>
	/// 「やめる」押下。
	/// </summary>
	public void onNoTap()
	{
		// Only closes the dialog; Common.saveDataNo keeps its value until the next Enter.
		closeSelectDialog();
	}
}

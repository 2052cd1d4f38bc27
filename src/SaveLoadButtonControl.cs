/*
 * Drives one of nine save/load slot buttons by choosing which of nine child objects is visible.
 * The choice comes from two states: status, set through set, and saveDataStatus, set through
 * setStatus, where 0 shows the empty set, 1 the plain set and 2 the new set. Hovering shows the
 * active variant and passes the slot to wAdvSystem.saveLoadCtrl for its info and cursor. A click
 * turns the button type and Common.savepage into a slot number, then either saves to an empty slot
 * at once or opens the confirmation dialog. The dialog's yes handler saves or loads through
 * SaveLoad, and its no handler just closes the dialog.
 */
using TMPro;
using UnityEngine;

public class SaveLoadButtonControl : MonoBehaviour {
	
	public enum SAVELOAD_BUTTON_TYPE {
		SAVE_0,
		SAVE_1,
		SAVE_2,
		SAVE_3,
		SAVE_4,
		SAVE_5,
		SAVE_6,
		SAVE_7,
		SAVE_8,
	};	
	
    public enum BUTTON_STATUS {
        NORMAL,    
        SELECTED,
		DISABEL,
		OFF,
    };
    private BUTTON_STATUS status = BUTTON_STATUS.NORMAL;

    [SerializeField] SAVELOAD_BUTTON_TYPE type;

    [SerializeField] TextMeshProUGUI title;

    [SerializeField] GameObject emptyNormalButton;
    [SerializeField] GameObject emptySelectedButton;
    [SerializeField] GameObject emptyActiveButton;

    [SerializeField] GameObject normalButton;
    [SerializeField] GameObject selectedButton;
    [SerializeField] GameObject activeButton;

    [SerializeField] GameObject newNormalButton;
    [SerializeField] GameObject newSelectedButton;
    [SerializeField] GameObject newActiveButton;

	[SerializeField] WAdvSystem wAdvSystem;	
	
	/// <summary>
	/// Any value other than 0, 1 or 2 leaves all nine objects hidden after buttonSet or Enter.
	/// </summary>
	int saveDataStatus = 0;
	
	
	// Use this for initialization
	void Start () {
		
		buttonSet();
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}



	/// <summary>
	/// ボタン上にマウスがが来た
	/// </summary>
	public void Enter() {
		
		Debug.Log( "Enter "+type.ToString() );
		
        // Off and disabled buttons ignore hover, so no sound plays and the cursor does not move.
        if (status == BUTTON_STATUS.OFF) {
            return;
        }

        if (status == BUTTON_STATUS.DISABEL) {
            return;
        }

		wAdvSystem.seMouseOver();
				
		// Every object is hidden first so only the chosen variant stays visible; Exit later
		// restores the status look through buttonSet.
		buttonAllOff();		
		switch (saveDataStatus) {
			case 0:		
				emptyActiveButton.SetActive(true);
				break;
			case 1:
				activeButton.SetActive(true);
				break;
			case 2:
				newActiveButton.SetActive(true);
				break;
		}
		
		// The switch covers all nine members, so -1 is always replaced; the value is the on-page
		// index 0..8, with no page offset.
		int no = -1;
		switch (type) {
			case SAVELOAD_BUTTON_TYPE.SAVE_0: no = 0; break;
			case SAVELOAD_BUTTON_TYPE.SAVE_1: no = 1; break;
			case SAVELOAD_BUTTON_TYPE.SAVE_2: no = 2; break;
			case SAVELOAD_BUTTON_TYPE.SAVE_3: no = 3; break;
			case SAVELOAD_BUTTON_TYPE.SAVE_4: no = 4; break;
			case SAVELOAD_BUTTON_TYPE.SAVE_5: no = 5; break;
			case SAVELOAD_BUTTON_TYPE.SAVE_6: no = 6; break;
			case SAVELOAD_BUTTON_TYPE.SAVE_7: no = 7; break;
			case SAVELOAD_BUTTON_TYPE.SAVE_8: no = 8; break;
		}
		wAdvSystem.saveLoadCtrl.setSelectDataInfo( no );
		
		Common.saveLoadCsol = no;
		wAdvSystem.saveLoadCtrl.setCursol();
		
	}
	
	/// <summary>
	/// ボタン上からマウスがが出ていった
	/// </summary>
	public void Exit() {
		
		Debug.Log( "Exit "+type.ToString() );
		
        if (status == BUTTON_STATUS.OFF) {
            return;
        }

        if (status == BUTTON_STATUS.DISABEL) {
            return;
        }       
						
		buttonSet();
		
	}
	
	/// <summary>
	/// ボタンが押された
	/// </summary>
	public void Push() {
				
		// GetMouseButton reports held buttons, so a press while the right or middle button is down
		// is ignored.
		if (Input.GetMouseButton((int)MOUSE_BUTTON.R_MOUSE)==true) {
			return;
		}
		if (Input.GetMouseButton((int)MOUSE_BUTTON.CENTER_MOUSE)==true) {
			return;
		}		
		
		// While a scene change is pending (advSceneType differs from nextAdvSceneType), clicks are
		// dropped.
		if (Common.advSceneType != Common.nextAdvSceneType) {
			return;
		}
		
		Debug.Log( "Push");
				
        if (status == BUTTON_STATUS.OFF) {
            return;
        }

        if (status == BUTTON_STATUS.DISABEL) {
            return;
        }
		
		wAdvSystem.seClick();

		// Clearing replay mode here stops SaveLoad.saveData and saveSystemData from returning
		// early.
		Common.isPlayReCollectionMode = false;

		int no = 0;
		switch (type) {
			case SAVELOAD_BUTTON_TYPE.SAVE_0: no = 0; break;
			case SAVELOAD_BUTTON_TYPE.SAVE_1: no = 1; break;
			case SAVELOAD_BUTTON_TYPE.SAVE_2: no = 2; break;
			case SAVELOAD_BUTTON_TYPE.SAVE_3: no = 3; break;
			case SAVELOAD_BUTTON_TYPE.SAVE_4: no = 4; break;
			case SAVELOAD_BUTTON_TYPE.SAVE_5: no = 5; break;
			case SAVELOAD_BUTTON_TYPE.SAVE_6: no = 6; break;
			case SAVELOAD_BUTTON_TYPE.SAVE_7: no = 7; break;
			case SAVELOAD_BUTTON_TYPE.SAVE_8: no = 8; break;
		}
		// Common.savecsol keeps the on-page index even when the save slot number is later offset.
		Common.savecsol = no;
				
		if (Common.isSaveMode==true) {

			// csol keeps the on-page index 0..8 for isSaveDataExist, while no becomes the absolute
			// slot number.
			int csol = no;
			
			// The autosave page can't be saved to; it only holds slots 18..26 for loading.
			if (Common.savepage==(int)SAVEPAGE.AUTO) {
				return;
			}
			
			// Page 2 moves the slot up by 9: button 4 becomes data13.
			if (Common.savepage==(int)SAVEPAGE.PAGE2) {
				no+=9;
			}
			
			Common.saveDataNo = no;
			// An occupied slot opens the dialog so that onYesTap performs the overwrite; an empty
			// slot is written at once with the same steps onYesTap uses.
			if (wAdvSystem.saveLoadCtrl.isSaveDataExist(csol)==true) {
				wAdvSystem.saveLoadCtrl.openSelectDialog();				
			} else {			
				Debug.Log( "<color=yellow>SAVE data"+Common.saveDataNo.ToString()+"/color>" );
				SaveLoad.saveData( "data"+Common.saveDataNo.ToString() );													
				SaveLoad.saveSystemData();				
				
			    Common.screenShotSet(Common.saveDataNo);

				wAdvSystem.saveLoadCtrl.refreshUI();
			}
		} else {
			
			// An empty slot on the load screen does nothing. The slot number is 9 × page + button,
			// so button 3 on the autosave page loads data21.
			if (wAdvSystem.saveLoadCtrl.isSaveDataExist(no)==true) {
				
				if (Common.savepage==(int)SAVEPAGE.PAGE1) {
					Common.saveDataNo = no;
				}

				if (Common.savepage==(int)SAVEPAGE.PAGE2) {
					Common.saveDataNo = 9 + no;
				}

				if (Common.savepage==(int)SAVEPAGE.AUTO) {
					Common.saveDataNo = 18 + no;
				}

				// onYesTap then loads "data" plus Common.saveDataNo.
				wAdvSystem.saveLoadCtrl.openSelectDialog();    
			}
		}
		
	}
	
	/// <summary>
	///  ボタンの配置を変える
	/// </summary>
	public void set(BUTTON_STATUS status) {
		this.status = status;
		buttonSet();
	}
	
	/// <summary>
	/// Takes the raw slot-content code 0, 1 or 2 and redraws at once.
	/// </summary>
	public void setStatus(int status) {
		saveDataStatus = status;
		buttonSet();
	}
	
	/// <summary>
	/// ボタンの配置セッティング
	/// </summary>
	private void buttonSet() {
		
		buttonAllOff();		
				
        switch (status) {
            case BUTTON_STATUS.NORMAL:
                switch (saveDataStatus) {
                    case 0: 
						emptyNormalButton.SetActive(true);
						break;
                    case 1:
						normalButton.SetActive(true);
						break;
					case 2:
						newNormalButton.SetActive(true);
						break;
                }
                break;
            case BUTTON_STATUS.SELECTED:
                switch (saveDataStatus) {
                    case 0: 
						emptySelectedButton.SetActive(true);
						break;
                    case 1:
						selectedButton.SetActive(true);
						break;
					case 2:
						newSelectedButton.SetActive(true);
						break;
                }
                break;
            // Disabled looks the same as normal; only Enter, Exit and Push treat it differently,
            // by ignoring input.
            case BUTTON_STATUS.DISABEL:
                switch (saveDataStatus) {
                    case 0: 
						emptyNormalButton.SetActive(true);
						break;
                    case 1:
						normalButton.SetActive(true);
						break;
					case 2:
						newNormalButton.SetActive(true);
						break;
                }
                break;   
            // Off leaves every object hidden, so the button shows nothing.
            case BUTTON_STATUS.OFF:
                break;        
		}
         		
	}
	
	/// <summary>
	/// Must run before a variant is enabled, since buttonSet and Enter each turn on a single
	/// object.
	/// </summary>
	private void buttonAllOff() {
		

		normalButton.SetActive(false);
		selectedButton.SetActive(false);
		activeButton.SetActive(false);
		
		emptyNormalButton.SetActive(false);
		emptySelectedButton.SetActive(false);
		emptyActiveButton.SetActive(false);

		newNormalButton.SetActive(false);
		newSelectedButton.SetActive(false);
		newActiveButton.SetActive(false);
	}
	
	/// <summary>
	/// セーブデーターロードの場合の確認ダイアログのYES
	/// </summary>
	public void onYesTap() {
		
		// Common.isSaveMode decides the dialog's meaning, and Common.saveDataNo must already hold
		// the absolute slot set in Push.
		if (Common.isSaveMode==true) {
			Debug.Log( "<color=yellow>SAVE data"+Common.saveDataNo.ToString()+"/color>" );
			
			SaveLoad.saveData( "data"+Common.saveDataNo.ToString() );	
										
			SaveLoad.saveSystemData();

		    Common.screenShotSet(Common.saveDataNo);
											
			wAdvSystem.saveLoadCtrl.refreshUI();
			
		} else {
		
			// History is cleared before loadData fills Common.historyData with the save's backlog.
			Common.clearHistory();

			SaveLoad.loadData( "data"+Common.saveDataNo.ToString() );
			wAdvSystem.saveLoadCtrl.refreshUI();
					
			Common.isSkipMode = false;
			Common.isAutoMode = false;
			
			Common.systemMode = SYSTEM_MODE.ADV;
			Common.advMode = ADV_MODE.INIT;

			Common.isLoadData = true;
			// With LOAD as the current type and ADVENTURE as the next, the two differ, so Push
			// ignores clicks until they match again.
			Common.advSceneType = ADVENTURE_SCENE_TYPE.LOAD;
			Common.nextAdvSceneType = ADVENTURE_SCENE_TYPE.ADVENTURE;

			Common.sceneOpenCo = 0;
		
		}
		
		// The dialog closes after either branch.
		wAdvSystem.saveLoadCtrl.closeSelectDialog();
	}
	
		
	/// <summary>
	/// セーブデーターロードの場合の確認ダイアログのNO(中止)
	/// </summary>
	public void onNoTap() {
		wAdvSystem.saveLoadCtrl.closeSelectDialog();
	}


}

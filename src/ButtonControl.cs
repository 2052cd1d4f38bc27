/*
 * Drives one button in the adventure UI that has four child objects, one for each visual state;
 * buttonSet shows the one that matches the current status. The mouse callbacks Enter, Exit and
 * Push branch on the serialized button type. Enter moves the shared cursor value in Common for the
 * button's group (menu, title, dialog, save/load, choice or setting), asks wAdvSystem or one of
 * its sub-controllers to redraw, and then shows the active image. Exit restores the status image.
 * Push performs the button's action by changing flags and scene targets in Common and calling
 * wAdvSystem. A status of OFF or DISABEL makes all three mouse callbacks return early.
 */
using UnityEngine;
using UnityEngine.UI;

public class ButtonControl : MonoBehaviour
{
    //Staus
    private BUTTON_STATUS status = BUTTON_STATUS.NORMAL;

    //
    // Serialize Fields
    //
    [SerializeField]
    private BUTTON_TYPE type = BUTTON_TYPE.SAVE;

    /// <summary>
    /// The four state images. buttonAllOff deactivates every one of them, so all four must be
    /// assigned, or the first hide call throws.
    /// </summary>
    [SerializeField]
    private GameObject normalButton = null;
    [SerializeField]
    private GameObject selectedButton = null;
    /// <summary>
    /// Shown only on hover by Enter. It has no status of its own, so buttonSet never turns it back
    /// on.
    /// </summary>
    [SerializeField]
    private GameObject activeButton = null;
    [SerializeField]
    private GameObject disableButton = null;
    /// <summary>
    /// Used for sound effects, cursor redraws and access to the title, save/load, setting and CG
    /// sub-controllers.
    /// </summary>
    [SerializeField]
    private WAdvSystem wAdvSystem = null;

    // Start is called before the first frame update
    void Start()
    {
        // Set Image
        buttonSet();
    }

    // Update is called once per frame
    void Update()
    {

    }

    //
    // Mouse Operation
    //

    // Begin!
    public void Enter()
    {
        // The log line runs before the status checks, so it prints even for OFF or disabled
        // buttons.
        Debug.Log("Enter " + type.ToString());
        if (status == BUTTON_STATUS.OFF)
        {
            return;
        }
        if (status == BUTTON_STATUS.DISABEL)
        {
            return;
        }

        // HISTORY_VOICE buttons hover silently; every other type plays the mouse-over sound before
        // its cursor update.
        if (type != BUTTON_TYPE.HISTORY_VOICE)
        {
            wAdvSystem.seMouseOver();
        }

        // Each case writes the hovered item's index into its group's Common cursor field and then
        // asks that group's owner to redraw, so mouse hover and any other cursor movement share
        // one value. For example, hovering LOAD stores the LOAD index in Common.menuCsol before
        // setMenuCsol runs.
        switch (type)
        {
            case BUTTON_TYPE.SAVE:
                Common.menuCsol = (int)MENU_CSOL.SAVE;
                wAdvSystem.setMenuCsol();
                break;

            case BUTTON_TYPE.LOAD:
                Common.menuCsol = (int)MENU_CSOL.LOAD;
                wAdvSystem.setMenuCsol();
                break;

            case BUTTON_TYPE.HISTORY:
                Common.menuCsol = (int)MENU_CSOL.HISTORY;
                wAdvSystem.setMenuCsol();
                break;

            case BUTTON_TYPE.SETTING:
                Common.menuCsol = (int)MENU_CSOL.SETTING;
                wAdvSystem.setMenuCsol();
                break;

            case BUTTON_TYPE.TITLE:
                Common.menuCsol = (int)MENU_CSOL.TITLE;
                wAdvSystem.setMenuCsol();
                break;

            // Title screen items move Common.titleCsol and refresh through titleCtrl.cursolSet.
            case BUTTON_TYPE.TITLE_START:
                Common.titleCsol = (int)TITLE_CSOL.START;
                wAdvSystem.titleCtrl.cursolSet();
                break;

            case BUTTON_TYPE.TITLE_CONTINUE:
                Common.titleCsol = (int)TITLE_CSOL.CONTINUE;
                wAdvSystem.titleCtrl.cursolSet();
                break;

            case BUTTON_TYPE.TITLE_SETTING:
                Common.titleCsol = (int)TITLE_CSOL.SETTING;
                wAdvSystem.titleCtrl.cursolSet();
                break;

            case BUTTON_TYPE.TITLE_LANG:
                Common.titleCsol = (int)TITLE_CSOL.LANG;
                wAdvSystem.titleCtrl.cursolSet();
                break;

            case BUTTON_TYPE.TITLE_CG:
                Common.titleCsol = (int)TITLE_CSOL.CG;
                wAdvSystem.titleCtrl.cursolSet();
                break;

            case BUTTON_TYPE.TITLE_END:
                Common.titleCsol = (int)TITLE_CSOL.END;
                wAdvSystem.titleCtrl.cursolSet();
                break;

            // The title dialogs write Common.dialogCsol, the same field the save/load and setting
            // dialog cases below write.
            case BUTTON_TYPE.TITLE_DIALOG_YES:
                Common.dialogCsol = (int)DIALOG_CSOL.YES;
                wAdvSystem.titleCtrl.dialogButtonSet();
                break;

            case BUTTON_TYPE.TITLE_DIALOG_NO:
                Common.dialogCsol = (int)DIALOG_CSOL.NO;
                wAdvSystem.titleCtrl.dialogButtonSet();
                break;

            case BUTTON_TYPE.TITLE_DIALOG_EN:
                Common.dialogCsol = (int)DIALOG_CSOL.EN;
                wAdvSystem.titleCtrl.dialogButtonSet();
                break;

            case BUTTON_TYPE.TITLE_DIALOG_JP:
                Common.dialogCsol = (int)DIALOG_CSOL.JP;
                wAdvSystem.titleCtrl.dialogButtonSet();
                break;

            case BUTTON_TYPE.TITLE_DIALOG_ZH:
                Common.dialogCsol = (int)DIALOG_CSOL.ZH;
                wAdvSystem.titleCtrl.dialogButtonSet();
                break;

            // The back-to-title confirmation keeps its own cursor in Common.titleDialogCsol,
            // separate from dialogCsol.
            case BUTTON_TYPE.TITLE_BACK_YES:
                Common.titleDialogCsol = (int)DIALOG_CSOL.YES;
                wAdvSystem.setTitleDialogCsol();
                break;

            case BUTTON_TYPE.TITLE_BACK_NO:
                Common.titleDialogCsol = (int)DIALOG_CSOL.NO;
                wAdvSystem.setTitleDialogCsol();
                break;


            case BUTTON_TYPE.SAVELOAD_YES:
                Common.dialogCsol = (int)DIALOG_CSOL.YES;
                wAdvSystem.saveLoadCtrl.setCursolYesNo();
                break;

            case BUTTON_TYPE.SAVELOAD_NO:
                Common.dialogCsol = (int)DIALOG_CSOL.NO;
                wAdvSystem.saveLoadCtrl.setCursolYesNo();
                break;

            case BUTTON_TYPE.ADV_SELECT_A:
                Common.advSelectCsol = (int)ADV_SELECT_CSOL.A;
                wAdvSystem.setAdvSelectCsol();
                break;

            case BUTTON_TYPE.ADV_SELECT_B:
                Common.advSelectCsol = (int)ADV_SELECT_CSOL.B;
                wAdvSystem.setAdvSelectCsol();
                break;

            case BUTTON_TYPE.ADV_SELECT_C:
                Common.advSelectCsol = (int)ADV_SELECT_CSOL.C;
                wAdvSystem.setAdvSelectCsol();
                break;



            // The settings reset dialog maps OK onto the YES index and CANSEL onto NO.
            case BUTTON_TYPE.SETTING_INIT_OK:
                Common.dialogCsol = (int)DIALOG_CSOL.YES;
                wAdvSystem.settingCtrl.dialogButtonSet();
                break;
            case BUTTON_TYPE.SETTING_INIT_CANSEL:
                Common.dialogCsol = (int)DIALOG_CSOL.NO;
                wAdvSystem.settingCtrl.dialogButtonSet();
                break;
        }
        // Runs for every type after the switch. It hides all four images and shows the active one,
        // so the hover image replaces the status image until Exit calls buttonSet.
        buttonAllOff();
        activeButton.SetActive(true);
    }

    /// <summary>
    /// Undoes the hover by redrawing the status image; the Common cursor value that Enter moved is
    /// left unchanged.
    /// </summary>
    public void Exit()
    {
        Debug.Log("Exit " + type.ToString());
        if (status == BUTTON_STATUS.OFF)
        {
            return;
        }
        if (status == BUTTON_STATUS.DISABEL)
        {
            return;
        }

        buttonSet();
    }

    public void Push()
    {
        // Returns at once while the right or middle mouse button is held, so only plain left
        // clicks act.
        if (Input.GetMouseButton((int)MOUSE_BUTTON.R_MOUSE)) return;
        if (Input.GetMouseButton((int)MOUSE_BUTTON.CENTER_MOUSE)) return;
        // While a scene change is pending, meaning the next scene type differs from the current
        // one, clicks are ignored. This stops a second click from starting another transition
        // during the first.
        if (Common.advSceneType != Common.nextAdvSceneType)
        {
            Debug.Log("## RETURN A");
            return;
        }

        Debug.Log("Push status:" + status.ToString() + " type:" + type.ToString());

        if (status == BUTTON_STATUS.OFF)
        {
            return;
        }
        if (status == BUTTON_STATUS.DISABEL)
        {
            return;
        }

        Debug.Log("Push OK");

        // Each case runs its action directly. Most cases play the click sound first, but the
        // confirmation, choice and setting-dialog cases play no sound here.
        switch (type)
        {
            // Clears the flag for this button and jumps to Common.ejaculationJumpScene. If
            // changeScene returns true and the scene line counter is already at or past its
            // maximum, advMode becomes NONE; otherwise it becomes FRONT_TOP.
            case BUTTON_TYPE.EJACULATION:
                wAdvSystem.seClick();
                Common.isEjaculationButton = false;
                if (Common.changeScene(Common.ejaculationJumpScene))
                {
                    if (Common.nowSceneLineNo >= Common.nowSceneDataMax)
                    {
                        Common.advMode = ADV_MODE.NONE;
                        return;
                    } else
                    {
                        Common.advMode = ADV_MODE.FRONT_TOP;
                    }
                }
                break;

            /// Skip & Auto
            case BUTTON_TYPE.AUTO:
            case BUTTON_TYPE.SKIP:
            case BUTTON_TYPE.AUTO1:
            case BUTTON_TYPE.SKIP1:
                wAdvSystem.seClick();
                // Skip and auto act as mutually exclusive toggles. Turning one on clears the
                // other, while turning it off leaves the other alone. For example, pressing skip
                // while auto is on sets isSkipMode true, sets isAutoMode false and marks this
                // button SELECTED.
                if (type == BUTTON_TYPE.SKIP || type == BUTTON_TYPE.SKIP1)
                {
                    if (Common.isSkipMode)
                    {
                        Common.isSkipMode = false;
                        set(BUTTON_STATUS.NORMAL);
                    } else
                    {
                        Common.isSkipMode = true;
                        Common.isAutoMode = false;
                        set(BUTTON_STATUS.SELECTED);
                    }
                    // Called after either toggle direction so the shared skip/auto button display
                    // follows the new flags.
                    wAdvSystem.setSkipAutoButtonUI();
                }
                else if (type == BUTTON_TYPE.AUTO || type == BUTTON_TYPE.AUTO1)
                {
                    if (Common.isAutoMode)
                    {
                        Common.isAutoMode = false;
                        set(BUTTON_STATUS.NORMAL);
                    }
                    else
                    {
                        Common.isAutoMode = true;
                        Common.isSkipMode = false;
                        set(BUTTON_STATUS.SELECTED);
                    }
                    wAdvSystem.setSkipAutoButtonUI();
                }
                else
                {
                    set(BUTTON_STATUS.SELECTED);
                }
                break;

            case BUTTON_TYPE.MENU:
            case BUTTON_TYPE.MENU1:
                // A press while the menu is already open returns before the sound, so the open
                // counters are not reset during an open menu.
                if (Common.isMenuOpen)
                {
                    return;
                }
                wAdvSystem.seClick();
                // Opening the menu zeroes its open and capture counters and puts the menu cursor
                // on index 0.
                Common.isMenuOpen = true;
                Common.isMenuAnimeClose = false;
                Common.menuOpenCo = 0;
                Common.menuOpenCaptureCo = 0;
                Common.menuCsol = 0;
                wAdvSystem.setMenuCsol();
                break;

            case BUTTON_TYPE.RETURN:
                wAdvSystem.seClick();
                wAdvSystem.voiceStop();
                break;

            // Save and load both open on page 1 with the cursor on page 1. Setting
            // nextAdvSceneType starts the transition and makes Push ignore clicks until
            // advSceneType matches it. The menu is then force-closed and voice playback stops.
            case BUTTON_TYPE.SAVE:
                wAdvSystem.seClick();
                Common.savepage = (int)SAVEPAGE.PAGE1;
                Common.saveLoadCsol = (int)SAVELOAD_CSOL.PAGE1;
                Common.nextAdvSceneType = ADVENTURE_SCENE_TYPE.SAVE;
                Common.sceneOpenCo = 0;
                wAdvSystem.menuCloseForce();
                wAdvSystem.voiceStop();
                break;

            case BUTTON_TYPE.LOAD:
                wAdvSystem.seClick();
                Common.savepage = (int)SAVEPAGE.PAGE1;
                Common.saveLoadCsol = (int)SAVELOAD_CSOL.PAGE1;
                Common.nextAdvSceneType = ADVENTURE_SCENE_TYPE.LOAD;
                Common.sceneOpenCo = 0;
                wAdvSystem.menuCloseForce();
                wAdvSystem.voiceStop();
                break;

            case BUTTON_TYPE.HISTORY:
                wAdvSystem.seClick();
                Common.nextAdvSceneType = ADVENTURE_SCENE_TYPE.HISTORY;
                Common.sceneOpenCo = 0;
                wAdvSystem.menuCloseForce();
                wAdvSystem.voiceStop();

                // The backlog flag raised here is cleared again by the ADVENTURE_BACK variants.
                Common.isBackLogMode = true;

                break;

            case BUTTON_TYPE.SETTING:
                wAdvSystem.seClick();
                Common.settingCsol = 0;
                // The setting controller is initialised and its cursor reset to 0 before the scene
                // switch is requested, so the screen is prepared before it opens.
                wAdvSystem.settingCtrl.StartInit();
                wAdvSystem.settingCtrl.setCursol();
                Common.nextAdvSceneType = ADVENTURE_SCENE_TYPE.SETTING;
                Common.sceneOpenCo = 0;
                wAdvSystem.menuCloseForce();
                wAdvSystem.voiceStop();
                break;

            case BUTTON_TYPE.TITLE:
                wAdvSystem.seClick();
                // Requests the back-to-title confirmation scene instead of leaving directly; the
                // TITLE_BACK_YES and TITLE_BACK_NO cases below answer it.
                Common.nextAdvSceneType = ADVENTURE_SCENE_TYPE.TITLE_BACK;
                wAdvSystem.menuCloseForce();
                Common.sceneOpenCo = 0;
                wAdvSystem.voiceStop();
                break;

            // The three back variants return from a sub-screen, and all clear the backlog flag.
            // This one also leaves recollection mode, the next one keeps it, and the third saves
            // system data first. In the TITLE system mode they return through titleMode; otherwise
            // they request the adventure scene and stop voice.
            case BUTTON_TYPE.ADVENTURE_BACK:
                wAdvSystem.seCancel();

                Common.isBackLogMode = false;
                Common.isPlayReCollectionMode = false;

                if (Common.systemMode == SYSTEM_MODE.TITLE)
                {
                    Common.titleMode = TITLE_MODE.TO_TITLE;
                    Common.titleCount = 0;
                } else
                {
                    Common.nextAdvSceneType = ADVENTURE_SCENE_TYPE.ADVENTURE;
                    Common.sceneOpenCo = 0;
                    wAdvSystem.voiceStop();
                }

                break;

            case BUTTON_TYPE.ADVENTURE_BACK_NOT_RECOLLECTION_MODE:
                wAdvSystem.seCancel();
                Common.isBackLogMode = false;

                if (Common.systemMode == SYSTEM_MODE.TITLE)
                {
                    Common.titleMode = TITLE_MODE.TO_TITLE;
                    Common.titleCount = 0;
                } else
                {
                    Common.nextAdvSceneType = ADVENTURE_SCENE_TYPE.ADVENTURE;
                    Common.sceneOpenCo = 0;
                    wAdvSystem.voiceStop();
                }
                break;

            case BUTTON_TYPE.ADVENTURE_BACK_WIDTH_SYSTEM_SAVE:
                Common.isBackLogMode = false;
                wAdvSystem.seCancel();
                // System data is written before the return is requested, in both system modes.
                SaveLoad.saveSystemData();

                if (Common.systemMode == SYSTEM_MODE.TITLE)
                {
                    Common.titleMode = TITLE_MODE.TO_TITLE;
                    Common.titleCount = 0;
                } else
                {
                    Common.nextAdvSceneType = ADVENTURE_SCENE_TYPE.ADVENTURE;
                    Common.sceneOpenCo = 0;
                    wAdvSystem.voiceStop();
                }
                break;

            // Page tabs only switch Common.savepage and rebuild the save/load UI; the save/load
            // cursor does not move.
            case BUTTON_TYPE.PAGE1_SELCT:
                wAdvSystem.seClick();
                Common.savepage = (int)SAVEPAGE.PAGE1;
                wAdvSystem.saveLoadCtrl.setUpUI();
                break;

            case BUTTON_TYPE.PAGE2_SELCT:
                wAdvSystem.seClick();
                Common.savepage = (int)SAVEPAGE.PAGE2;
                wAdvSystem.saveLoadCtrl.setUpUI();
                break;

            case BUTTON_TYPE.AUTO_SELCT:
                wAdvSystem.seClick();
                Common.savepage = (int)SAVEPAGE.AUTO;
                wAdvSystem.saveLoadCtrl.setUpUI();
                break;

            case BUTTON_TYPE.TITLE_START:
                wAdvSystem.seClick();
                Common.titleMode = TITLE_MODE.TO_START;
                Common.titleCount = 0;
                // Only a new game clears the history. Both start and continue switch off skip and
                // auto, so neither mode carries over from an earlier session.
                Common.clearHistory();
                Common.isSkipMode = false;
                Common.isAutoMode = false;
                break;
            case BUTTON_TYPE.TITLE_CONTINUE:
                wAdvSystem.seClick();
                Common.titleMode = TITLE_MODE.TO_CONTINUE;
                Common.titleCount = 0;
                Common.isSkipMode = false;
                Common.isAutoMode = false;
                break;
            case BUTTON_TYPE.TITLE_SETTING:
                wAdvSystem.seClick();
                Common.titleMode = TITLE_MODE.TO_SETTING;
                Common.titleCount = 0;
                break;
            // Language and end each open their dialog by raising its display flag, putting the
            // cursor on YES and redrawing the dialog buttons.
            case BUTTON_TYPE.TITLE_LANG:
                wAdvSystem.seClick();
                Common.titleMode = TITLE_MODE.TO_LANG;
                Common.titleCount = 0;
                Common.isLangDialogDisp = true;
                Common.dialogCsol = (int)DIALOG_CSOL.YES;
                wAdvSystem.titleCtrl.dialogButtonSet();
                break;
            case BUTTON_TYPE.TITLE_CG:
                wAdvSystem.seClick();
                Common.titleMode = TITLE_MODE.TO_CG;
                Common.titleCount = 0;
                break;
            case BUTTON_TYPE.TITLE_END:
                wAdvSystem.seClick();
                Common.titleMode = TITLE_MODE.TO_DIALOG;
                Common.titleCount = 0;
                Common.isDialogDisp = true;
                Common.dialogCsol = (int)DIALOG_CSOL.YES;
                wAdvSystem.titleCtrl.dialogButtonSet();
                break;

            case BUTTON_TYPE.TITLE_DIALOG_YES:
                wAdvSystem.seClick();
                Common.titleMode = TITLE_MODE.TO_END;
                Common.titleCount = 0;
                break;
            case BUTTON_TYPE.TITLE_DIALOG_NO:
                wAdvSystem.seClick();
                Common.titleMode = TITLE_MODE.TO_TITLE_DIALOG_CLOSE;
                Common.titleCount = 0;
                break;

            // All three language choices set the same title mode. This switch does not record the
            // chosen language; the only difference left between them is the Common.dialogCsol
            // value Enter wrote on hover.
            case BUTTON_TYPE.TITLE_DIALOG_EN:
                wAdvSystem.seClick();
                Common.titleMode = TITLE_MODE.TO_TITLE_DIALOG_LANG;
                Common.titleCount = 0;
                break;

            case BUTTON_TYPE.TITLE_DIALOG_JP:
                wAdvSystem.seClick();
                Common.titleMode = TITLE_MODE.TO_TITLE_DIALOG_LANG;
                Common.titleCount = 0;
                break;

            case BUTTON_TYPE.TITLE_DIALOG_ZH:
                wAdvSystem.seClick();
                Common.titleMode = TITLE_MODE.TO_TITLE_DIALOG_LANG;
                Common.titleCount = 0;
                break;

            // The CG and recollection tabs differ only in the Common.isCgMode value set before
            // cgCtrl.Init.
            case BUTTON_TYPE.CG_MODE:
                wAdvSystem.seClick();
                Common.isCgMode = true;
                wAdvSystem.cgCtrl.Init();
                break;

            case BUTTON_TYPE.RECOLLECTION_MODE:
                wAdvSystem.seClick();
                Common.isCgMode = false;
                wAdvSystem.cgCtrl.Init();
                break;

            // Back-to-title, save/load yes/no and story choice clicks are handed entirely to
            // wAdvSystem or saveLoadCtrl.
            case BUTTON_TYPE.TITLE_BACK_YES:
                wAdvSystem.onSelectToTitleButton();
                break;
            case BUTTON_TYPE.TITLE_BACK_NO:
                wAdvSystem.onSelectCanselTitleButton();
                break;

            case BUTTON_TYPE.SAVELOAD_YES:
                wAdvSystem.saveLoadCtrl.onYesTap();
                break;

            case BUTTON_TYPE.SAVELOAD_NO:
                wAdvSystem.saveLoadCtrl.onNoTap();
                break;

            case BUTTON_TYPE.ADV_SELECT_A:
                wAdvSystem.onSelectAButton();
                break;

            case BUTTON_TYPE.ADV_SELECT_B:
                wAdvSystem.onSelectBButton();
                break;

            case BUTTON_TYPE.ADV_SELECT_C:
                wAdvSystem.onSelectCButton();
                break;

            case BUTTON_TYPE.SETTING_INIT:
                // Opens the settings reset confirmation with the cursor on YES, then refreshes the
                // setting values.
                Common.dialogCsol = (int)DIALOG_CSOL.YES;
                wAdvSystem.settingCtrl.selectDialogOpen();
                wAdvSystem.settingCtrl.dialogButtonSet();
                wAdvSystem.settingCtrl.setValue();
                break;
            // Confirmed reset: closes the dialog, calls resetSetting, switches Unity out of
            // full-screen mode, refreshes the displayed values and reapplies the BGM volume.
            case BUTTON_TYPE.SETTING_INIT_OK:
                wAdvSystem.settingCtrl.selectDialogClose();
                wAdvSystem.resetSetting();
                Screen.fullScreen = false;
                wAdvSystem.settingCtrl.setValue();
                wAdvSystem.bgmVolume();
                break;
            case BUTTON_TYPE.SETTING_INIT_CANSEL:
                wAdvSystem.settingCtrl.selectDialogClose();
                wAdvSystem.settingCtrl.setValue();
                break;
        }
    }

    /// <summary>
    /// An equal status returns early, so repeated calls do not rerun buttonSet and do not hide a
    /// hover image that is showing.
    /// </summary>
    public void set(BUTTON_STATUS status)
    {
        if (this.status == status)
        {
            return;
        }
        this.status = status;
        buttonSet();
    }

    /// <summary>
    /// Hides all four images, then shows the one for status. OFF shows none, and the active image
    /// never comes back on here.
    /// </summary>
    private void buttonSet()
    {
        buttonAllOff();
        switch (status)
        {
            case BUTTON_STATUS.OFF:
                break;
            case BUTTON_STATUS.NORMAL:
                normalButton.SetActive(true);
                break;
            case BUTTON_STATUS.SELECTED:
                selectedButton.SetActive(true);
                break;
            case BUTTON_STATUS.DISABEL:
                disableButton.SetActive(true);
                break;
        }
    }
    /// <summary>
    /// Called first by buttonSet and Enter so that at most one image is on afterwards.
    /// </summary>
    private void buttonAllOff()
    {
        normalButton.SetActive(false);
        selectedButton.SetActive(false);
        activeButton.SetActive(false);
        disableButton.SetActive(false);
    }
}

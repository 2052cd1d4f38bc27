/*
 * Runs the game from one component on the AdvSystem root. FixedUpdate copies the step's key
 * presses into Common's flags. Update then runs either the title side, where Common.titleMode
 * names a one-time action, or the adventure side, where a change of Common.nextAdvSceneType
 * switches screens and otherwise advUpdate steps the line player. Other components ask for a
 * switch by writing those Common fields (titleMode together with titleCount 0) or by calling the
 * public methods here. Scenario lines are read one table row at a time from Common.sceneData into
 * Common.advData, which holds the line on screen until the next one.
 */
using Cysharp.Threading.Tasks;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The "AdvSystem" root object: polls the keys into Common, plays sound, switches the screens when
/// Common.titleMode or Common.nextAdvSceneType asks for it, and plays the scenario line by line.
/// </summary>
public class WAdvSystem : MonoBehaviour
{
    /// <summary>
    /// Set in Awake to the most recently awakened WAdvSystem.
    /// </summary>
    public static WAdvSystem instance;

    public string language = "en";

    [Header("Sollelin System")]
    public TitleCtrl titleCtrl;
    public SaveLoadCtrl saveLoadCtrl;
    public SettingCtrl settingCtrl;
    public CGCtrl cgCtrl;
    public GameObject historyObject;

    [Header("Sound")]
    [SerializeField] private SoundControl bgmSound;
    [SerializeField] private SoundControl voiceSound;
    [SerializeField] private SoundControl seSound;
    [SerializeField] private SoundControl seClickSound;
    [SerializeField] private SoundControl seMouseOverSound;
    [SerializeField] private SoundControl seCancelSound;

    [Header("Title")]
    [SerializeField] private GameObject quitDialogObject;
    [SerializeField] private GameObject langDialogObject;

    [Header("Adventure")]
    [SerializeField] private string startSceneName = "m001";
    [SerializeField] private GameObject adventureObject;
    [SerializeField] private Image bgImage;
    [SerializeField] private Image messageWindowImage;
    [SerializeField] private TextMeshProUGUI nameText;
    [SerializeField] private TextMeshProUGUI messageText;
    [SerializeField] private ButtonControl skipButton;
    [SerializeField] private ButtonControl autoButton;
    [SerializeField] private GameObject ejaculationButtonObject;
    [SerializeField] private ButtonControl[] selectButton;
    [SerializeField] private TextMeshProUGUI[] selectText;
    [SerializeField] private GameObject menuObject;
    [SerializeField] private ButtonControl[] menuButton;
    [SerializeField] private GameObject titleBackDialogObject;
    [SerializeField] private ButtonControl titleBackYesButton;
    [SerializeField] private ButtonControl titleBackNoButton;

    // Whether the line on screen had been read before, and the frames it has waited in auto mode
    private bool isReadLine;
    /// <summary>
    /// isReadLine is taken from passingMessage before the line is marked, so it is true only for a
    /// line shown on an earlier pass. waitCount is reset by every showLine.
    /// </summary>
    private int waitCount;
    // How many characters of the line's message are shown while it appears
    private float messageChars;

    void Awake()
    {
        instance = this;
    }

    void Start()
    {
        // Defaults are set first and the saved system data is loaded over them. The resulting
        // values are then pushed into the sound sources and the window opacity.
        resetSetting();
        SaveLoad.loadSystemData();
        bgmVolume();
        voiceVolume();
        seVolume();
        setMessageWindowOpacity();
        // Starts on the title with titleCount 0, so the first Update runs the TO_TITLE action.
        Common.systemMode = SYSTEM_MODE.TITLE;
        Common.titleMode = TITLE_MODE.TO_TITLE;
        Common.titleCount = 0;
    }

    void FixedUpdate()
    {
        // GetKeyDown is sampled once per FixedUpdate and held in Common until the next one, so
        // every reader in that step sees the same presses.
        Common.keyUp = Input.GetKeyDown(KeyCode.UpArrow);
        Common.keyDown = Input.GetKeyDown(KeyCode.DownArrow);
        Common.keyLeft = Input.GetKeyDown(KeyCode.LeftArrow);
        Common.keyRight = Input.GetKeyDown(KeyCode.RightArrow);
        // Z counts as Enter too.
        Common.keyEnter = Input.GetKeyDown(KeyCode.Return) || Input.GetKeyDown(KeyCode.Z);
        Common.keyEsc = Input.GetKeyDown(KeyCode.Escape);
        Common.keyF1 = Input.GetKeyDown(KeyCode.F1);
        Common.keyF2 = Input.GetKeyDown(KeyCode.F2);
        Common.keyF3 = Input.GetKeyDown(KeyCode.F3);
    }

    /// <summary>
    /// Runs after the screens' FixedUpdate, so a mode they set this step is acted on at once and a
    /// key is never handled both by a screen and by the screen that replaces it.
    /// </summary>
    void Update()
    {
        if (Common.systemMode == SYSTEM_MODE.TITLE)
        {
            titleUpdate();
            return;
        }
        // A pending screen change takes the whole step, so the new screen's handling here starts
        // on the next step.
        if (Common.advSceneType != Common.nextAdvSceneType)
        {
            changeAdvScene();
            return;
        }
        // On the save, load, history, setting and title-back screens, nothing more runs here.
        if (Common.advSceneType != ADVENTURE_SCENE_TYPE.ADVENTURE)
        {
            return;
        }
        // The button's visibility follows Common.isEjaculationButton every step while the
        // adventure screen is up.
        ejaculationButtonObject.SetActive(Common.isEjaculationButton);
        // While the menu is open the line player is paused. Only Esc is handled here: it plays the
        // cancel sound and closes the menu.
        if (Common.isMenuOpen)
        {
            menuObject.SetActive(true);
            if (Common.keyEsc)
            {
                seCancel();
                menuCloseForce();
            }
            return;
        }
        advUpdate();
    }

    //--- Title side

    private void titleUpdate()
    {
        // The gallery viewer, from the step after its first picture: Enter steps through
        // Common.cgModeList and Esc returns to the gallery. In a list of two, Enter on the second
        // picture raises cgModeNo to 2 and goes back to the gallery.
        if (Common.titleMode == TITLE_MODE.TO_CG_START && Common.titleCount > 0)
        {
            if (Common.keyEnter)
            {
                seClick();
                Common.cgModeNo++;
                if (Common.cgModeNo < Common.cgModeList.Length)
                {
                    showCg();
                }
                else
                {
                    Common.titleMode = TITLE_MODE.TO_CG;
                    Common.titleCount = 0;
                }
            }
            else if (Common.keyEsc)
            {
                seCancel();
                Common.titleMode = TITLE_MODE.TO_CG;
                Common.titleCount = 0;
            }
        }
        // titleCount makes each titleMode action run once: the step that finds it at 0 runs the
        // switch, and every later step returns here. The viewer above resets it to 0, so TO_CG
        // runs in the same step.
        if (Common.titleCount++ > 0)
        {
            return;
        }
        switch (Common.titleMode)
        {
            case TITLE_MODE.TO_TITLE:
                // The title takes the place of every other screen, including the adventure layer.
                showScreen(titleCtrl.gameObject);
                quitDialogObject.SetActive(false);
                langDialogObject.SetActive(false);
                Common.isDialogDisp = false;
                Common.isLangDialogDisp = false;
                // Both scene types are reset to ADVENTURE, so no adventure screen switch is
                // pending when play next starts.
                Common.advSceneType = Common.nextAdvSceneType = ADVENTURE_SCENE_TYPE.ADVENTURE;
                titleCtrl.cursolSet();
                break;
            case TITLE_MODE.TO_START:
                // Starts the fixed first scene from its first line.
                startScene(startSceneName);
                break;
            case TITLE_MODE.TO_CONTINUE:
                showScreen(saveLoadCtrl.gameObject);
                // Continue opens the save/load screen in load mode.
                saveLoadCtrl.InitLoad();
                break;
            case TITLE_MODE.TO_SETTING:
                showScreen(settingCtrl.gameObject);
                settingCtrl.StartInit();
                break;
            case TITLE_MODE.TO_LANG:
                langDialogObject.SetActive(true);
                break;
            case TITLE_MODE.TO_DIALOG:
                quitDialogObject.SetActive(true);
                break;
            case TITLE_MODE.TO_TITLE_DIALOG_LANG:
                langDialogObject.SetActive(false);
                Common.isLangDialogDisp = false;
                string[] languages = { "en", "ja", "zh" };
                // The cursor is counted from DIALOG_CSOL.EN: that value and the two after it pick
                // "en", "ja" and "zh" in turn. Any other cursor closes the dialog and keeps the
                // language.
                int no = Common.dialogCsol - (int)DIALOG_CSOL.EN;
                if (no >= 0 && no < languages.Length)
                {
                    var switchLang = GetComponent<SwitchLang>();
                    switchLang.changeLang(languages[no]);
                    // The language choice is saved right after it is applied.
                    switchLang.saveSys();
                }
                break;
            case TITLE_MODE.TO_TITLE_DIALOG_CLOSE:
                quitDialogObject.SetActive(false);
                Common.isDialogDisp = false;
                break;
            case TITLE_MODE.TO_END:
                // Application.Quit also ends Host's frame and input loops.
                Application.Quit();
                break;
            case TITLE_MODE.TO_CG:
                showScreen(cgCtrl.gameObject);
                cgCtrl.Init();
                break;
            case TITLE_MODE.TO_CG_START:
                // Shows the picture at Common.cgModeNo; the viewer block at the top handles the
                // steps after.
                showCg();
                break;
            case TITLE_MODE.TO_RECOLLECTION_START:
                // Recollection mode is set before the scene starts. showLine then skips autosaves,
                // and nextLine returns to the gallery at the scene's end.
                Common.isPlayReCollectionMode = true;
                startScene(Common.playReCollectionScene);
                break;
        }
    }

    private void showCg()
    {
        cgCtrl.cg1Object.SetActive(true);
        // Loads the picture named at cgModeNo; a name with no resource leaves CG1 without a
        // sprite.
        cgCtrl.cg1Image.sprite = Resources.Load<Sprite>(Common.cgModeList[Common.cgModeNo]);
    }

    /// <summary>Plays a scene from its first line, in the language's version as SaveLoad.loadData names it.</summary>
    private void startScene(string sceneName)
    {
        showScreen(null);
        adventureObject.SetActive(true);
        Common.isMenuOpen = false;
        Common.systemMode = SYSTEM_MODE.ADV;
        Common.advSceneType = Common.nextAdvSceneType = ADVENTURE_SCENE_TYPE.ADVENTURE;
        // If the language's scene table is missing, advMode becomes NONE and the adventure layer
        // stays up with nothing playing.
        Common.advMode = Common.changeScene(SaveLoad.languageSceneName(sceneName)) ? ADV_MODE.FRONT_TOP : ADV_MODE.NONE;
        setSkipAutoButtonUI();
    }

    /// <summary>Hides every screen and the adventure layer, then shows screen (none when null).</summary>
    private void showScreen(GameObject screen)
    {
        // The title-back dialog and the adventure layer are hidden as well, so every switch closes
        // the dialog.
        titleCtrl.gameObject.SetActive(false);
        settingCtrl.gameObject.SetActive(false);
        cgCtrl.gameObject.SetActive(false);
        saveLoadCtrl.gameObject.SetActive(false);
        historyObject.SetActive(false);
        titleBackDialogObject.SetActive(false);
        adventureObject.SetActive(false);
        // A null screen leaves everything hidden, for callers that show the adventure layer
        // themselves.
        screen?.SetActive(true);
    }

    //--- Adventure side

    private void changeAdvScene()
    {
        // The screen is chosen by the requested type; SETTING only shows its screen, without the
        // StartInit that the title's TO_SETTING calls.
        switch (Common.nextAdvSceneType)
        {
            case ADVENTURE_SCENE_TYPE.SAVE:
                showScreen(saveLoadCtrl.gameObject);
                saveLoadCtrl.InitSave();
                break;
            case ADVENTURE_SCENE_TYPE.LOAD:
                showScreen(saveLoadCtrl.gameObject);
                saveLoadCtrl.InitLoad();
                break;
            case ADVENTURE_SCENE_TYPE.HISTORY:
                showScreen(historyObject);
                // The history list is rebuilt from Common.historyData each time the screen opens.
                historyObject.GetComponent<HistoryScrollController>().initData();
                break;
            case ADVENTURE_SCENE_TYPE.SETTING:
                showScreen(settingCtrl.gameObject);
                break;
            case ADVENTURE_SCENE_TYPE.TITLE_BACK:
                // The dialog opens over whatever is shown, with No selected.
                titleBackDialogObject.SetActive(true);
                Common.titleDialogCsol = (int)DIALOG_CSOL.NO;
                setTitleDialogCsol();
                break;
            case ADVENTURE_SCENE_TYPE.ADVENTURE:
                showScreen(null);
                adventureObject.SetActive(true);
                break;
        }
        // Recording the new type ends the request, so each switch runs once.
        Common.advSceneType = Common.nextAdvSceneType;
    }

    /// <summary>One state of the line player a step.</summary>
    private void advUpdate()
    {
        // While a message is still appearing, each step only adds characters and the WAIT and
        // SELECT_WAIT handling below doesn't run. The Enter that completes the message therefore
        // doesn't also advance.
        if ((Common.advMode == ADV_MODE.WAIT || Common.advMode == ADV_MODE.SELECT_WAIT) && messageChars < Common.advData.message.Length)
        {
            string message = Common.advData.message;
            // Enter or skip shows the whole message without going on; else messageSpeed 0 shows
            // 20 characters a second and 1 shows 120 (60 steps a second)
            messageChars = Common.keyEnter || Common.isSkipMode ? message.Length
                : System.Math.Min(messageChars + (20 + 100 * Common.messageSpeed) / 60, message.Length);
            // messageChars is fractional and cut to whole characters here. At messageSpeed 0.5 it
            // grows by 70/60, about 1.17 a step, so a 35-character message is whole after 30
            // steps.
            messageText.text = message.Substring(0, (int)messageChars);
            return;
        }
        switch (Common.advMode)
        {
            case ADV_MODE.INIT:
                // After a load: the saved scene at the saved line, with its bg and bgm
                int lineNo = Common.nowSceneLineNo;
                // changeScene resets the line number to 0, so the saved one is kept and restored
                // after. A saved scene whose table is gone stops the player with NONE.
                if (!Common.changeScene(Common.nowSceneName))
                {
                    Common.advMode = ADV_MODE.NONE;
                    break;
                }
                Common.nowSceneLineNo = lineNo;
                Common.isLoadData = false;
                // bg and bgm come from the names kept in Common, since earlier rows of the scene
                // may have set them.
                bgImage.sprite = Resources.Load<Sprite>(Common.bgName);
                if (!string.IsNullOrEmpty(Common.bgmName))
                {
                    bgmSound.play(Common.bgmName, true);
                }
                // The backlog the save holds has this line already
                showLine(false);
                break;
            case ADV_MODE.FRONT_TOP:
                // A fresh line: shown, added to the backlog, then waited on.
                showLine(true);
                break;
            case ADV_MODE.WAIT:
                bool next = Common.keyEnter;
                // Skip mode advances read lines, or every line when isNoReadSkip is set.
                if (Common.isSkipMode && (isReadLine || Common.isNoReadSkip))
                {
                    next = true;
                }
                // autoMessageSpeed 1 waits half a second, 0 three seconds (60 steps a second)
                if (Common.isAutoMode && ++waitCount >= 30 + (int)((1f - Common.autoMessageSpeed) * 150))
                {
                    // With autoMessageSpeed 0.5 the wait is 30 + 75 = 105 steps. waitCount only
                    // counts steps after the message is whole, because the appearing branch
                    // returns first.
                    next = true;
                }
                if (next)
                {
                    // nextLine sets the next mode itself; the next line is shown in the following
                    // step.
                    nextLine();
                }
                break;
            case ADV_MODE.SELECT_WAIT:
                // Two choices, unless the third has text.
                int count = Common.advData.select_message3 != "" ? 3 : 2;
                if (Common.keyUp || Common.keyDown)
                {
                    seMouseOver();
                    // Up adds count - 1, which moves back with wrap-around. With three choices, up
                    // from A (0) gives (0 + 2) % 3 = 2, which is C.
                    Common.advSelectCsol = (Common.advSelectCsol + (Common.keyUp ? count - 1 : 1)) % count;
                    setAdvSelectCsol();
                }
                else if (Common.keyEnter)
                {
                    // Enter picks the highlighted choice. The choice buttons reach the same path
                    // through onSelectAButton and the two after it.
                    selectChoice(Common.advSelectCsol);
                }
                break;
        }
    }

    /// <summary>Shows line nowSceneLineNo of the scene table, marks it read and waits on it.</summary>
    private void showLine(bool addHistory)
    {
        var table = Common.sceneData;
        int i = Common.nowSceneLineNo;
        // Every column of the row is copied, so each column list needs at least nowSceneLineNo + 1
        // entries.
        var line = new AdvData
        {
            f_bg = table.f_bg[i], f_bgm = table.f_bgm[i], f_se = table.f_se[i], f_voice = table.f_voice[i],
            name_text = table.name_text[i], message = table.message[i],
            select_message1 = table.select_message1[i], select_destination1 = table.select_destination1[i],
            select_message2 = table.select_message2[i], select_destination2 = table.select_destination2[i],
            select_message3 = table.select_message3[i], select_destination3 = table.select_destination3[i],
            next_scene = table.next_scene[i],
        };
        Common.advData = line;
        // Empty cells keep the previous background and bgm, so a line changes them only when it
        // names one. A shown background also goes into passingPicture once.
        if (line.f_bg != "")
        {
            Common.bgName = line.f_bg;
            bgImage.sprite = Resources.Load<Sprite>(line.f_bg);
            if (!Common.passingPicture.Contains(line.f_bg)) Common.passingPicture.Add(line.f_bg);
        }
        if (line.f_bgm != "")
        {
            Common.bgmName = line.f_bgm;
            bgmSound.play(line.f_bgm, true);
        }
        if (line.f_se != "")
        {
            seSound.playShot(line.f_se);
        }
        // Any voice still playing stops at every new line, whether or not the line has its own.
        voiceStop();
        if (line.f_voice != "")
        {
            voicePlay(line.f_voice);
        }
        nameText.text = line.name_text;
        // With the message effect the message appears over the next steps, else whole at once
        messageChars = Common.isUseEffect ? 0 : line.message.Length;
        // With the effect on this shows an empty message, and advUpdate fills it in over the next
        // steps.
        messageText.text = line.message.Substring(0, (int)messageChars);
        if (addHistory)
        {
            // Only lines shown fresh are added, so a line restored after a load isn't added to the
            // backlog twice.
            Common.historyData.Add(new HistoryData { Name = line.name_text, Message = line.message, Voice = line.f_voice });
        }
        // A line is marked read by scene name and row index; row 4 of scene m001 gives the key
        // "m001:4".
        string key = Common.nowSceneName + ":" + i;
        isReadLine = Common.passingMessage.Contains(key);
        if (!isReadLine) Common.passingMessage.Add(key);

        // Autosave at the start of each scene, rotating over slots 18..26
        if (i == 0 && !Common.isPlayReCollectionMode)
        {
            // The slot number is 18 plus autoSaveNo. With autoSaveNo 8 this writes data26 and its
            // screenshot save26.png, then wraps autoSaveNo to 0.
            int no = 18 + Common.autoSaveNo;
            SaveLoad.saveData("data" + no);
            Common.screenShotSet(no);
            Common.autoSaveNo = (Common.autoSaveNo + 1) % 9;
            // System data is saved too, so the rotation position survives a restart.
            SaveLoad.saveSystemData();
        }

        // Auto mode's count starts from zero for each line.
        waitCount = 0;
        Common.advMode = ADV_MODE.WAIT;
        string[] choices = { line.select_message1, line.select_message2, line.select_message3 };
        // Loops over selectButton, so every button has a choice text; SceneBuilder makes three
        // buttons. Buttons whose choice text is empty are hidden.
        for (int c = 0; c < selectButton.Length; c++)
        {
            selectButton[c].gameObject.SetActive(choices[c] != "");
            selectText[c].text = choices[c];
        }
        // A line with a first choice becomes a choice: the cursor goes to A and the player waits
        // in SELECT_WAIT. When isSelectSkip is set, skip mode also stops here.
        if (line.select_message1 != "")
        {
            Common.advSelectCsol = (int)ADV_SELECT_CSOL.A;
            setAdvSelectCsol();
            if (Common.isSelectSkip)
            {
                Common.isSkipMode = false;
                setSkipAutoButtonUI();
            }
            Common.advMode = ADV_MODE.SELECT_WAIT;
        }
    }

    /// <summary>Goes to the next line; past the last, to the next scene, or back to the title (the gallery in recollection).</summary>
    private void nextLine()
    {
        // Past the last row the scene ends; otherwise the next row is shown in the next step.
        Common.nowSceneLineNo++;
        if (Common.nowSceneLineNo < Common.nowSceneDataMax)
        {
            Common.advMode = ADV_MODE.FRONT_TOP;
            return;
        }
        // Reaching the end counts as seeing the scene, even when another scene follows.
        passScene();
        // A next_scene that names no table ends the scenario, the same as an empty one.
        if (Common.advData.next_scene != "" && Common.changeScene(Common.advData.next_scene))
        {
            Common.advMode = ADV_MODE.FRONT_TOP;
            return;
        }
        Common.advMode = ADV_MODE.NONE;
        bgmStop();
        voiceStop();
        Common.isSkipMode = false;
        Common.isAutoMode = false;
        Common.systemMode = SYSTEM_MODE.TITLE;
        // Recollection play returns to the gallery and normal play to the title; the flag is
        // cleared after it has been read.
        Common.titleMode = Common.isPlayReCollectionMode ? TITLE_MODE.TO_CG : TITLE_MODE.TO_TITLE;
        Common.titleCount = 0;
        Common.isPlayReCollectionMode = false;
    }

    /// <summary>The scene has been seen to its end: the gallery unlocks it under its name without language suffix.</summary>
    private void passScene()
    {
        string sceneName = SaveLoad.baseSceneName(Common.nowSceneName);
        // Each scene is listed once, and the list is saved at once so the unlock is kept.
        if (!Common.passingScene.Contains(sceneName)) Common.passingScene.Add(sceneName);
        SaveLoad.saveSystemData();
    }

    private void selectChoice(int no)
    {
        seClick();
        // Choosing also counts the current scene as seen.
        passScene();
        string[] destinations = { Common.advData.select_destination1, Common.advData.select_destination2, Common.advData.select_destination3 };
        // no is a 0-based choice index. A destination with no table stops the player with NONE.
        Common.advMode = Common.changeScene(destinations[no]) ? ADV_MODE.FRONT_TOP : ADV_MODE.NONE;
    }

    public void onSelectAButton() { selectChoice((int)ADV_SELECT_CSOL.A); }
    public void onSelectBButton() { selectChoice((int)ADV_SELECT_CSOL.B); }
    public void onSelectCButton() { selectChoice((int)ADV_SELECT_CSOL.C); }

    /// <summary>The return-to-title dialog's yes: stops the scenario and shows the title.</summary>
    public void onSelectToTitleButton()
    {
        seClick();
        bgmStop();
        voiceStop();
        Common.advMode = ADV_MODE.NONE;
        Common.isSkipMode = false;
        Common.isAutoMode = false;
        // The title-mode request is acted on in the next Update, with titleCount 0 so TO_TITLE
        // runs once.
        Common.systemMode = SYSTEM_MODE.TITLE;
        Common.titleMode = TITLE_MODE.TO_TITLE;
        Common.titleCount = 0;
    }

    public void onSelectCanselTitleButton()
    {
        seCancel();
        // Asks Update to go back to the adventure screen, which hides the dialog through
        // showScreen.
        Common.nextAdvSceneType = ADVENTURE_SCENE_TYPE.ADVENTURE;
        Common.sceneOpenCo = 0;
    }

    //--- Buttons drawn from Common

    private static void select(ButtonControl[] buttons, int selected)
    {
        for (int i = 0; i < buttons.Length; i++)
        {
            // Exactly the button at selected is SELECTED and the rest NORMAL; an index out of
            // range leaves every button NORMAL.
            buttons[i].set(i == selected ? BUTTON_STATUS.SELECTED : BUTTON_STATUS.NORMAL);
        }
    }

    public void setMenuCsol() { select(menuButton, Common.menuCsol); }
    public void setAdvSelectCsol() { select(selectButton, Common.advSelectCsol); }
    /// <summary>
    /// Index 0 is yes and 1 is no.
    /// </summary>
    public void setTitleDialogCsol() { select(new[] { titleBackYesButton, titleBackNoButton }, Common.titleDialogCsol); }

    public void setSkipAutoButtonUI()
    {
        // The skip and auto buttons show Common's flags; callers run this after changing them.
        skipButton.set(Common.isSkipMode ? BUTTON_STATUS.SELECTED : BUTTON_STATUS.NORMAL);
        autoButton.set(Common.isAutoMode ? BUTTON_STATUS.SELECTED : BUTTON_STATUS.NORMAL);
    }

    public void menuCloseForce()
    {
        Common.isMenuOpen = false;
        Common.isMenuAnimeClose = true;
        // The menu is hidden at once.
        menuObject.SetActive(false);
    }

    /// <summary>Hides the adventure layer while the title or the gallery is shown.</summary>
    public void messageWindowInit()
    {
        adventureObject.SetActive(false);
    }

    public void setMessageWindowOpacity()
    {
        var color = messageWindowImage.color;
        // Only alpha changes; the window's colour keeps its RGB.
        color.a = Common.textWindowOpacity;
        messageWindowImage.color = color;
    }

    /// <summary>The settings' defaults, also the values of a first run.</summary>
    public void resetSetting()
    {
        // Every setting is given a value, from 0 to 1 for the sliders, so these hold until saved
        // data replaces them.
        Common.messageSpeed = 0.5f;
        Common.autoMessageSpeed = 0.5f;
        Common.isNoReadSkip = false;
        Common.isUseEffect = true;
        Common.isSelectSkip = true;
        Common.bgmVolume = 0.8f;
        Common.voiceVolume = 0.8f;
        Common.seVolume = 0.8f;
        Common.textWindowOpacity = 0.8f;
    }

    //--- Sound

    public void seClick() { seClickSound.playSystem(); }
    public void seMouseOver() { seMouseOverSound.playSystem(); }
    public void seCancel() { seCancelSound.playSystem(); }
    public void bgmStop() { bgmSound.stop(); }
    public void voiceStop() { voiceSound.stop(); }

    public UniTask voicePlay(string name)
    {
        voiceSound.play(name, false);
        // Returns an already completed task: the voice starts, and nothing waits for it to end.
        return UniTask.CompletedTask;
    }

    public void bgmVolume() { bgmSound.setVolume(Common.bgmVolume); }
    public void voiceVolume() { voiceSound.setVolume(Common.voiceVolume); }

    public void seVolume()
    {
        // All four effect sources share seVolume, while bgm and voice each have their own setting.
        foreach (var se in new[] { seSound, seClickSound, seMouseOverSound, seCancelSound })
        {
            se.setVolume(Common.seVolume);
        }
    }
}

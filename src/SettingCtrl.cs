/*
 * Drives the settings screen. On each FixedUpdate it copies the shared Common values onto the
 * sliders and yes/no buttons, then handles one key (Enter, Escape, Up, Down, Left or Right,
 * checked in that order as an else-if chain) by changing Common and redrawing. The selected row, 0
 * to 10, is kept in Common.settingCsol. setCursol draws the highlight and setValue draws the
 * values, and the key handlers and UI callbacks call these after updating Common. Row 10 opens a
 * yes/no dialog whose open state is Common.isDialogDisp; while it is open, Up/Down move
 * Common.dialogCsol and Left/Right do nothing.
 */
using UnityEngine;
using UnityEngine.UI;

public class SettingCtrl : MonoBehaviour
{
    [Header("Sollelin System")]
    [SerializeField] private WAdvSystem valraLinCtrl = default;

    [Header("Slider")]
    [SerializeField] private GameObject[] menuTitleNormal = default;
    [SerializeField] private GameObject[] menuTitleSelected = default;
    [SerializeField] private GameObject[] sliderButtonSelected = default;
    /// <summary>
    /// sliderCtrl, yesButton and noButton are indexed with (int)SETTING_CSOL values while the
    /// cursor walks plain row numbers, so the enum, isSlider and these Inspector arrays must share
    /// one row order.
    /// </summary>
    [SerializeField] private Slider[] sliderCtrl = default;
    [SerializeField] private Image[] sliderBarImage = default;

    [SerializeField] private ButtonControl[] yesButton = default;
    [SerializeField] private ButtonControl[] noButton = default;

    [SerializeField] private GameObject selectDialog = default;
    /// <summary>
    /// Buttons of the reset dialog; dialogButtonSet treats each index as a DIALOG_CSOL value.
    /// </summary>
    [SerializeField] private ButtonControl[] buttonList = default;
    /// <summary>
    /// Bar sprites loaded in StartInit; setCursol gives the cursor row's bar the active sprite and
    /// every other slider bar the normal one.
    /// </summary>
    private Sprite normal;
    private Sprite active;

    /// <summary>
    /// Marks which of the 11 rows have a slider widget, so setCursol touches the slider arrays only
    /// at those rows.
    /// </summary>
    private bool[] isSlider = new bool[] {
        true,   // 0:文字送りの速さ
        true,   // 1:自動再生の早さ
        false,  // 2:未読テキストスキップ
        false,  // 3:メッセージ表示速度調整
        false,  // 4:選択肢が出たら停止
        true,   // 5:BGM音量
        true,   // 6:ボイス音量
        true,   // 7:SE音量
        true,   // 8:ウインドウ透過度
        false,  // 9:画面サイズ
       false   // 10:元に戻す
    };

    void Start()
    {
        StartInit();
    }

    //--- 初期化
    public void StartInit()
    {
        // The cursor starts at row 0 each time; the bar sprites are loaded before setCursol uses them.
        Common.settingCsol = 0;
        active = Resources.Load<Sprite>("scrollbar_active");
        normal = Resources.Load<Sprite>("scrollbar_selection");
        setCursol();
        setValue();
        // Closing also clears Common.isDialogDisp, so the screen does not start with keys routed
        // to the dialog.
        selectDialogClose();
    }

    //--- 毎フレーム実行される
    void FixedUpdate()
    {
        // Re-applied every step so values changed outside the key handlers, such as by
        // resetSetting, show on screen without a separate refresh.
        setValue();

        // 決定キー(ENTERかZ)
        if (Common.keyEnter == true)
        {
            valraLinCtrl.seClick();

            // ダイアログが開いたら
            if (Common.isDialogDisp == true)
            {
                if (Common.dialogCsol == (int)DIALOG_CSOL.YES)
                {
                    // The dialog is closed first. The reset then switches to windowed mode,
                    // refreshes this display through the system object's settingCtrl reference and
                    // applies the default BGM volume at once.
                    selectDialogClose();
                    //--- 初期値に戻す
                    valraLinCtrl.resetSetting();
                    //--- フルスクリーンの確認
                    Screen.fullScreen = false;
                    //--- 設定の表示を初期化
                    valraLinCtrl.settingCtrl.setValue();
                    //--- BGMのボリュームを初期化
                    valraLinCtrl.bgmVolume();
                }
                else
                {
                    selectDialogClose();
                    setValue();
                }
            }
            else
            {
                // Enter on any row other than 10 only plays the click; sliders and toggles change
                // with Left/Right.
                if (Common.settingCsol == 10)
                {
                    // The reset dialog always opens with YES highlighted.
                    Common.dialogCsol = (int)DIALOG_CSOL.YES;
                    selectDialogOpen();
                    dialogButtonSet();
                    setValue();
                }
            }
            setCursol();
        }

        // キャンセルキー(Escape)
        else if (Common.keyEsc == true)
        {
            // ダイアログが開いていたら
            if (Common.isDialogDisp == true)
            {
                selectDialogClose();
                setValue();
            }
            // ダイアログが開いていなかったら閉じる
            else
            {
                // タイトルに戻っている場合は効果音、セーブをスルー
                if (Common.titleMode == TITLE_MODE.TO_TITLE)
                {
                    Debug.Log("## RETURN AA");
                    // While the title transition is under way, this return also skips setCursol,
                    // so nothing on screen changes.
                    return;
                }

                valraLinCtrl.seCancel();
                // Settings are written to the system save each time the screen is left with
                // Escape.
                SaveLoad.saveSystemData();

                // タイトルから開いていた場合はタイトルに戻る
                if (Common.systemMode == SYSTEM_MODE.TITLE)
                {
                    // titleCount restarts at 0 with the new titleMode, as TitleCtrl does with each
                    // mode it sets.
                    Common.titleMode = TITLE_MODE.TO_TITLE;
                    Common.titleCount = 0;
                }
                // ゲーム中から開いていた場合はゲームに戻る
                else if (Common.advSceneType == Common.nextAdvSceneType) //←ウェイト中はキャンセル不能
                {
                    // When advSceneType and nextAdvSceneType differ, a scene change is already
                    // pending, so Escape only plays the sound and saves.
                    Common.nextAdvSceneType = ADVENTURE_SCENE_TYPE.ADVENTURE;
                    Common.sceneOpenCo = 0;
                    valraLinCtrl.voiceStop();
                }
            }
            setCursol();
        }

        // 上キー
        else if (Common.keyUp == true)
        {
            valraLinCtrl.seMouseOver();

            // ダイアログが開いている場合は上にある項目選択
            if (Common.isDialogDisp == true)
            {
                Common.dialogCsol = (int)DIALOG_CSOL.YES;
                dialogButtonSet();
            }
            // 設定メニュー
            else
            {
                // Wraps: Up from row 0 gives -1, which becomes 10.
                Common.settingCsol--;
                if (Common.settingCsol < 0)
                {
                    Common.settingCsol = 10;
                }

                setCursol();
            }
            setCursol();
        }

        // 下キー
        else if (Common.keyDown == true)
        {
            // ダイアログが開いている場合は下にある項目選択
            if (Common.isDialogDisp == true)
            {
                // In the dialog Down selects NO without the hover sound, while Up plays it in both
                // cases.
                Common.dialogCsol = (int)DIALOG_CSOL.NO;
                dialogButtonSet();
            }
            // 設定メニュー
            else
            {
                valraLinCtrl.seMouseOver();

                // Wraps: Down from row 10 gives 11, which becomes 0.
                Common.settingCsol++;
                if (Common.settingCsol >= 11)
                {
                    Common.settingCsol = 0;
                }

                setCursol();
            }
            setCursol();
        }

        // 左キー
        else if (Common.keyLeft == true)
        {
            // Left is ignored while the dialog is open; this return also skips the
            // setValue/setCursol calls below.
            if (Common.isDialogDisp == true)
            {
                return;
            }

            valraLinCtrl.seClick();

            // One key press moves a slider by 0.1 within 0 to 1. For example, a message speed of
            // 0.05 minus 0.1 gives -0.05, which is clamped to 0.
            float value = 0.1f;

            // 文字送りの速さ
            if (Common.settingCsol == (int)SETTING_CSOL.MESSAGE_SPEED)
            {
                Common.messageSpeed -= value;
                if (Common.messageSpeed < 0.0f)
                {
                    Common.messageSpeed = 0.0f;
                }
            }
            // 自動再生の早さ
            else if (Common.settingCsol == (int)SETTING_CSOL.AUTO_MESSAGE_SPEED)
            {
                Common.autoMessageSpeed -= value;
                if (Common.autoMessageSpeed < 0.0f)
                {
                    Common.autoMessageSpeed = 0.0f;
                }
            }
            // 未読テキストスキップ
            else if (Common.settingCsol == (int)SETTING_CSOL.SKIP_READ)
            {
                // On a toggle row Left picks the yes side, the one setValue lights when the flag
                // is true, and Right picks the no side.
                Common.isNoReadSkip = true;
            }
            // メッセージ表示速度調整
            else if (Common.settingCsol == (int)SETTING_CSOL.MESSAGE_EFFECT)
            {
                Common.isUseEffect = true;
            }
            // 選択肢が出たら停止

            else if (Common.settingCsol == (int)SETTING_CSOL.SELECT_STOP)
            {
                Common.isSelectSkip = true;
            }
            // BGM音量
            else if (Common.settingCsol == (int)SETTING_CSOL.BGM_VOLUME)
            {
                Common.bgmVolume -= value;
                if (Common.bgmVolume < 0.0f)
                {
                    Common.bgmVolume = 0.0f;
                }
                // BGM is reapplied at once; the voice and SE branches below call nothing on the
                // system object.
                valraLinCtrl.bgmVolume();
            }
            // ボイス音量
            else if (Common.settingCsol == (int)SETTING_CSOL.VOICE_VOLUME)
            {
                Common.voiceVolume -= value;
                if (Common.voiceVolume < 0.0f)
                {
                    Common.voiceVolume = 0.0f;
                }
            }
            // SE音量
            else if (Common.settingCsol == (int)SETTING_CSOL.SE_VOLUME)
            {
                Common.seVolume -= value;
                if (Common.seVolume < 0.0f)
                {
                    Common.seVolume = 0.0f;
                }
            }
            // ウインドウ透過度
            else if (Common.settingCsol == (int)SETTING_CSOL.TEXT_WINDOW_OPACITY)
            {
                Common.textWindowOpacity -= value;
                if (Common.textWindowOpacity < 0.0f)
                {
                    Common.textWindowOpacity = 0.0f;
                }
            }
            // 画面サイズ
            else if(Common.settingCsol == (int)SETTING_CSOL.SCREEN_SIZE)
            {
                // Left on the screen-size row selects full screen, the yes side, and Right selects
                // windowed.
                Screen.fullScreen = true;
            }

            setValue();
            setCursol();
        }

        // 右キー
        else if (Common.keyRight == true)
        {
            // Right is ignored while the dialog is open, the same as Left.
            if (Common.isDialogDisp == true)
            {
                return;
            }

            valraLinCtrl.seClick();

            float value = 0.1f;

            // 文字送りの速さ
            if (Common.settingCsol == (int)SETTING_CSOL.MESSAGE_SPEED)
            {
                Common.messageSpeed += value;
                if (Common.messageSpeed > 1.0f)
                {
                    Common.messageSpeed = 1.0f;
                }
            }
            // 自動再生の早さ
            else if (Common.settingCsol == (int)SETTING_CSOL.AUTO_MESSAGE_SPEED)
            {
                Common.autoMessageSpeed += value;
                if (Common.autoMessageSpeed > 1.0f)
                {
                    Common.autoMessageSpeed = 1.0f;
                }
            }
            // 未読テキストスキップ
            else if (Common.settingCsol == (int)SETTING_CSOL.SKIP_READ)
            {
                Common.isNoReadSkip = false;
            }
            // メッセージ表示速度調整
            else if (Common.settingCsol == (int)SETTING_CSOL.MESSAGE_EFFECT)
            {
                Common.isUseEffect = false;
            }
            // 選択肢が出たら停止
            else if (Common.settingCsol == (int)SETTING_CSOL.SELECT_STOP)
            {
                Common.isSelectSkip = false;
            }
            // BGM音量
            else if (Common.settingCsol == (int)SETTING_CSOL.BGM_VOLUME)
            {
                Common.bgmVolume += value;
                if (Common.bgmVolume > 1.0f)
                {
                    Common.bgmVolume = 1.0f;
                }
                valraLinCtrl.bgmVolume();
            }
            // ボイス音量
            else if (Common.settingCsol == (int)SETTING_CSOL.VOICE_VOLUME)
            {
                Common.voiceVolume += value;
                if (Common.voiceVolume > 1.0f)
                {
                    Common.voiceVolume = 1.0f;
                }
            }
            // SE音量
            else if (Common.settingCsol == (int)SETTING_CSOL.SE_VOLUME)
            {
                Common.seVolume += value;
                if (Common.seVolume > 1.0f)
                {
                    Common.seVolume = 1.0f;
                }
            }
            // ウインドウ透過度
            else if (Common.settingCsol == (int)SETTING_CSOL.TEXT_WINDOW_OPACITY)
            {
                Common.textWindowOpacity += value;
                if(Common.textWindowOpacity > 1.0f)
                {
                    Common.textWindowOpacity = 1.0f;
                }
            }
            // 画面サイズ
            else if(Common.settingCsol == (int)SETTING_CSOL.SCREEN_SIZE)
            {
                Screen.fullScreen = false;
            }

            setValue();
            setCursol();
        }
    }

    //--- カーソル位置を設定
    public void setCursol()
    {
        // Each of the 11 rows shows either its normal or its selected title, never both.
        for (int i = 0; i < 11; i++)
        {
            // カーソルが合ってないところ
            menuTitleNormal[i].SetActive( (Common.settingCsol == i) ? false : true);

            // カーソルが合ったところ
            menuTitleSelected[i].SetActive( (Common.settingCsol == i) ? true : false);

            // スライダー
            if (isSlider[i] == true)
            {
                sliderButtonSelected[i].SetActive( (Common.settingCsol == i) ? true : false);
                sliderBarImage[i].sprite = (Common.settingCsol == i) ? active : normal;
            }
        }
    }

    //--- 値を設定して表示
    public void setValue()
    {
        // Common values go straight into Slider.value; the key handlers keep them within 0 to 1.
        sliderCtrl[(int)SETTING_CSOL.MESSAGE_SPEED].value = Common.messageSpeed;
        sliderCtrl[(int)SETTING_CSOL.AUTO_MESSAGE_SPEED].value = Common.autoMessageSpeed;
        // Each toggle lights exactly one of its yes/no buttons, yes when the flag is true.
        if(Common.isNoReadSkip) 
        {
            yesButton[(int)SETTING_CSOL.SKIP_READ].set(BUTTON_STATUS.SELECTED);
            noButton[(int)SETTING_CSOL.SKIP_READ].set(BUTTON_STATUS.NORMAL);
        }
        else
        {
            yesButton[(int)SETTING_CSOL.SKIP_READ].set(BUTTON_STATUS.NORMAL);
            noButton[(int)SETTING_CSOL.SKIP_READ].set(BUTTON_STATUS.SELECTED);
        }
        if(Common.isUseEffect)
        {
            yesButton[(int)SETTING_CSOL.MESSAGE_EFFECT].set(BUTTON_STATUS.SELECTED);
            noButton[(int)SETTING_CSOL.MESSAGE_EFFECT].set(BUTTON_STATUS.NORMAL);
        }
        else
        {
            yesButton[(int)SETTING_CSOL.MESSAGE_EFFECT].set(BUTTON_STATUS.NORMAL);
            noButton[(int)SETTING_CSOL.MESSAGE_EFFECT].set(BUTTON_STATUS.SELECTED);
        }
        if(Common.isSelectSkip)
        {
            yesButton[(int)SETTING_CSOL.SELECT_STOP].set(BUTTON_STATUS.SELECTED);
            noButton[(int)SETTING_CSOL.SELECT_STOP].set(BUTTON_STATUS.NORMAL);
        }
        else
        {
            yesButton[(int)SETTING_CSOL.SELECT_STOP].set(BUTTON_STATUS.NORMAL);
            noButton[(int)SETTING_CSOL.SELECT_STOP].set(BUTTON_STATUS.SELECTED);
        }
        sliderCtrl[(int)SETTING_CSOL.BGM_VOLUME].value = Common.bgmVolume;
        sliderCtrl[(int)SETTING_CSOL.VOICE_VOLUME].value = Common.voiceVolume;
        sliderCtrl[(int)SETTING_CSOL.SE_VOLUME].value = Common.seVolume;
        sliderCtrl[(int)SETTING_CSOL.TEXT_WINDOW_OPACITY].value = Common.textWindowOpacity;

        // The screen-size pair reads Screen.fullScreen directly rather than a Common field.
        if(Screen.fullScreen)
        {
            yesButton[(int)SETTING_CSOL.SCREEN_SIZE].set(BUTTON_STATUS.SELECTED);
            noButton[(int)SETTING_CSOL.SCREEN_SIZE].set(BUTTON_STATUS.NORMAL);
        }
        else
        {
            yesButton[(int)SETTING_CSOL.SCREEN_SIZE].set(BUTTON_STATUS.NORMAL);
            noButton[(int)SETTING_CSOL.SCREEN_SIZE].set(BUTTON_STATUS.SELECTED);
        }   
    }


    // 未読テキストスキップ実行
    public void onYesNoReadSkip()
    {
        valraLinCtrl.seClick();

        Common.isNoReadSkip = true;
        setValue();

        // Mouse callbacks also move the cursor to the clicked row, so the keyboard highlight
        // follows the click.
        Common.settingCsol = (int)SETTING_CSOL.SKIP_READ;
        setCursol();
    }
    // 未読テキストスキップ解除
    public void onNoNoReadSkip()
    {
        valraLinCtrl.seClick();

        Common.isNoReadSkip = false;
        setValue();

        Common.settingCsol = (int)SETTING_CSOL.SKIP_READ;
        setCursol();
    }


    // 次の会話に移る速度設定
    public void onYesUseEffect()
    {
        valraLinCtrl.seClick();

        Common.isUseEffect = true;
        setValue();

        Common.settingCsol = (int)SETTING_CSOL.MESSAGE_EFFECT;
        setCursol();
    }
    public void onNoUseEffect()
    {
        valraLinCtrl.seClick();

        Common.isUseEffect = false;
        setValue();

        Common.settingCsol = (int)SETTING_CSOL.MESSAGE_EFFECT;
        setCursol();
    }


    // 選択肢が出たら停止
    public void onYesSelectSkip()
    {
        valraLinCtrl.seClick();

        Common.isSelectSkip = true;
        setValue();

        Common.settingCsol = (int)SETTING_CSOL.SELECT_STOP;
        setCursol();
    }
    public void onNoSelectSkip()
    {
        valraLinCtrl.seClick();

        Common.isSelectSkip = false;
        setValue();

        Common.settingCsol = (int)SETTING_CSOL.SELECT_STOP;
        setCursol();
    }


    // 画面サイズ
    public void onYesFullScreen()
    {
        valraLinCtrl.seClick();

        // setValue runs before fullScreen is changed, so the button pair shows the new mode after
        // the next FixedUpdate calls setValue.
        setValue();
        Screen.fullScreen = true;

        Common.settingCsol = (int)SETTING_CSOL.SCREEN_SIZE;
        setCursol();
    }
    public void onNoFullScreen()
    {
        valraLinCtrl.seClick();

        setValue();
        Screen.fullScreen = false;

        Common.settingCsol = (int)SETTING_CSOL.SCREEN_SIZE;
        setCursol();
    }


    // スライダー
    public void messageSpeedValueChange(float value)
    {
        // Takes the value from the slider itself rather than the argument, stores it in Common and
        // moves the cursor to this row.
        Common.messageSpeed = sliderCtrl[(int)SETTING_CSOL.MESSAGE_SPEED].value;

        Common.settingCsol = (int)SETTING_CSOL.MESSAGE_SPEED;
        setCursol();
    }

    public void autoMessageSpeedValueChange(float value)
    {
        Common.autoMessageSpeed = sliderCtrl[(int)SETTING_CSOL.AUTO_MESSAGE_SPEED].value;

        Common.settingCsol = (int)SETTING_CSOL.AUTO_MESSAGE_SPEED;
        setCursol();
    }

    public void bgmVolumeValueChange(float value)
    {
        Common.bgmVolume = sliderCtrl[(int)SETTING_CSOL.BGM_VOLUME].value;
        // The new BGM volume is applied at once.
        valraLinCtrl.bgmVolume();

        Common.settingCsol = (int)SETTING_CSOL.BGM_VOLUME;
        setCursol();
    }

    public void voiceVolumeValueChange(float value)
    {
        Common.voiceVolume = sliderCtrl[(int)SETTING_CSOL.VOICE_VOLUME].value;
        valraLinCtrl.voiceVolume();

        Common.settingCsol = (int)SETTING_CSOL.VOICE_VOLUME;
        setCursol();
    }

    public void seVolumeValueChange(float value)
    {
        // Logs the previous value before it is overwritten.
        Debug.Log("##Common.seVolume:" + Common.seVolume.ToString());

        Common.seVolume = sliderCtrl[(int)SETTING_CSOL.SE_VOLUME].value;
        valraLinCtrl.seVolume();

        Common.settingCsol = (int)SETTING_CSOL.SE_VOLUME;
        setCursol();
    }

    public void textWindowOpacityValueChange(float value)
    {
        Debug.Log("##Common.textWindowOpacity:" + Common.textWindowOpacity.ToString());

        Common.textWindowOpacity = sliderCtrl[(int)SETTING_CSOL.TEXT_WINDOW_OPACITY].value;
        // The new opacity is pushed to the message window at once.
        valraLinCtrl.setMessageWindowOpacity();

        Common.settingCsol = (int)SETTING_CSOL.TEXT_WINDOW_OPACITY;
        setCursol();
    }

    // 選択肢ダイアログを開く
    public void selectDialogOpen()
    {
        // FixedUpdate routes keys by isDialogDisp, so the flag is set together with the object's
        // visibility.
        Common.isDialogDisp = true;
        selectDialog.SetActive(true);
    }

    // 選択肢ダイアログを閉じる
    public void selectDialogClose()
    {
        Common.isDialogDisp = false;
        selectDialog.SetActive(false);
    }

    // ダイアログのカーソル位置
    public void dialogButtonSet()
    {
        // The button whose index equals Common.dialogCsol becomes selected and every other one
        // normal.
        for (int buttonNo = 0; buttonNo < buttonList.Length; buttonNo++)
        {
            if (buttonNo == Common.dialogCsol)
            {
                buttonList[buttonNo].set(BUTTON_STATUS.SELECTED);
            }
            else
            {
                buttonList[buttonNo].set(BUTTON_STATUS.NORMAL);
            }
        }
    }

    public void sliderPointDown()
    {
        // Plays the hover sound when a slider is pressed.
        valraLinCtrl.seMouseOver();
    }
}

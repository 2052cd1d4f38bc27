/*
 * Handles title-menu input on each FixedUpdate. Up/Down move Common.titleCsol over buttonList with
 * wrap-around, Enter turns the selected item into a Common.titleMode request with titleCount reset
 * to 0, and Escape closes an open dialog the same way. While the exit confirmation is open
 * (Common.isDialogDisp), Up/Down and Enter act on Common.dialogCsol instead. cursolSet and
 * dialogButtonSet only redraw button states from those cursor values. The key checks are separate
 * ifs, so several keys set in the same step are all handled in one call.
 */
using UnityEngine;

public class TitleCtrl : MonoBehaviour
{
    [Header("Sollelin System")]
    [SerializeField] private WAdvSystem valraLinCtrl = default;

    [Header("Button")]
    [SerializeField] private ButtonControl[] buttonList = default;
    [SerializeField] private ButtonControl okButton = default;
    [SerializeField] private ButtonControl noButton = default;
    /// <summary>
    /// dialogButtonSet highlights the en/jp/zh buttons when dialogCsol holds EN, JP or any other
    /// value than YES/NO.
    /// </summary>
    [SerializeField] private ButtonControl enButton = default;
    [SerializeField] private ButtonControl jpButton = default;
    [SerializeField] private ButtonControl zhButton = default;

    // 開始時に実行
    private void Start()
    {
        cursolSet();
    }

    void FixedUpdate()
    {
        // messageWindowInit is called on every step while this menu is active.
        valraLinCtrl.messageWindowInit();

        int buttonNum = buttonList.Length;

        // 上ボタン
        if (Common.keyUp == true)
        {
            valraLinCtrl.seMouseOver();
            // ダイアログが開いている場合は上にある項目選択
            if (Common.isDialogDisp == true)
            {
                // ダイアログ1
                Common.dialogCsol = (int)DIALOG_CSOL.YES;
                dialogButtonSet();
            }
            else
            {
                Common.titleCsol--;

                if (Common.titleCsol < 0)
                {
                    // For example, with six buttons Up from 0 gives -1, which wraps to 5.
                    Common.titleCsol = buttonNum - 1;
                }
                cursolSet();
            }
        }

        // Downボタンを押したとき
        if (Common.keyDown == true)
        {
            valraLinCtrl.seMouseOver();
            // ダイアログが開いている場合は下にある項目選択
            if (Common.isDialogDisp == true)
            {
                // ダイアログ2
                Common.dialogCsol = (int)DIALOG_CSOL.NO;
                dialogButtonSet();                
            }
            else
            {
                Common.titleCsol ++;
                if (Common.titleCsol >= buttonNum)
                {
                    Common.titleCsol = 0;
                }
                cursolSet();
            }
        }
        // 決定ボタンを押したとき
        if (Common.keyEnter == true)
        {
            valraLinCtrl.seClick();
            // ダイアログが開いている場合
            if (Common.isDialogDisp == true)
            {
                // YES requests exit and NO returns to the title; both clear isDialogDisp here.
                if (Common.dialogCsol == (int)DIALOG_CSOL.YES)
                {
                    // 終了
                    Common.titleMode     = TITLE_MODE.TO_END;
                    Common.titleCount    = 0;
                    Common.isDialogDisp  = false; // ダイアログ終了
                }
                else
                {
                    // 終了キャンセル
                    Common.titleMode     = TITLE_MODE.TO_TITLE_DIALOG_CLOSE;
                    Common.titleCount    = 0;
                    Common.isDialogDisp  = false; // ダイアログ終了
                }
            }
            // 項目選択時
            else
            {
                switch (Common.titleCsol)
                {
                    // はじめから
                    case (int)TITLE_CSOL.START:
                        Common.titleMode = TITLE_MODE.TO_START;
                        Common.titleCount = 0;
                        // A new game clears history and turns off backlog, skip and auto modes.
                        Common.clearHistory();
                        Common.isBackLogMode = false;
                        Common.isSkipMode = false;
                        Common.isAutoMode = false;
                        break;
                    // つづきから
                    case (int)TITLE_CSOL.CONTINUE:
                        Common.titleMode = TITLE_MODE.TO_CONTINUE;
                        Common.titleCount = 0;
                        break;
                    // 設定
                    case (int)TITLE_CSOL.SETTING:
                        Common.titleMode     = TITLE_MODE.TO_SETTING;
                        Common.titleCount    = 0;
                        break;
                    // 言語選択ダイアログ
                    case (int)TITLE_CSOL.LANG:
                        Common.titleMode     = TITLE_MODE.TO_LANG;
                        Common.titleCount    = 0;
                        // The language dialog is tracked by isLangDialogDisp; in this class only
                        // the Escape handler reads that flag.
                        Common.isLangDialogDisp = true;
                        // dialogCsol starts at NO here, which dialogButtonSet draws on the ok/no
                        // pair.
                        Common.dialogCsol    = (int)DIALOG_CSOL.NO;
                        dialogButtonSet();
                        break;
                    // CG鑑賞
                    case (int)TITLE_CSOL.CG:
                        Common.titleMode = TITLE_MODE.TO_CG;
                        Common.titleCount = 0;
                        break;
                    // 終了確認ダイアログ
                    case (int)TITLE_CSOL.END:
                        Common.titleMode     = TITLE_MODE.TO_DIALOG;
                        Common.titleCount    = 0;
                        Common.isDialogDisp  = true;
                        // The exit confirmation opens with YES highlighted.
                        Common.dialogCsol    = (int)DIALOG_CSOL.YES;
                        dialogButtonSet();
                        break;
                    default:
                        break;
                 }
            }
        }

        // キャンセルボタン
        if (Common.keyEsc == true)
        {
            valraLinCtrl.seCancel();
            // ダイアログを開いていた場合
            if (Common.isDialogDisp == true)
            {
                Common.isDialogDisp  = false;
                Common.titleMode     = TITLE_MODE.TO_TITLE_DIALOG_CLOSE;
                Common.titleCount    = 0;
            }

            else if (Common.isLangDialogDisp == true)
            {
                Common.isLangDialogDisp  = false;
                Common.titleMode     = TITLE_MODE.TO_TITLE_DIALOG_LANG;
                Common.titleCount    = 0;
            }
        }
    }

    // ダイアログのカーソル位置
    public void dialogButtonSet()
    {
        Debug.Log("## dialogCsol:" + Common.dialogCsol.ToString());

        if (Common.dialogCsol == (int)DIALOG_CSOL.YES)
        {
            okButton.set(BUTTON_STATUS.SELECTED);
            noButton.set(BUTTON_STATUS.NORMAL);
        }
        else if (Common.dialogCsol == (int)DIALOG_CSOL.NO)
        {
            okButton.set(BUTTON_STATUS.NORMAL);
            noButton.set(BUTTON_STATUS.SELECTED);
        }
        else if (Common.dialogCsol == (int)DIALOG_CSOL.EN)
        {
            enButton.set(BUTTON_STATUS.SELECTED);
            jpButton.set(BUTTON_STATUS.NORMAL);
            zhButton.set(BUTTON_STATUS.NORMAL);
        }
        else if (Common.dialogCsol == (int)DIALOG_CSOL.JP)
        {
            enButton.set(BUTTON_STATUS.NORMAL);
            jpButton.set(BUTTON_STATUS.SELECTED);
            zhButton.set(BUTTON_STATUS.NORMAL);
        }
        else // zh selected
        {
            enButton.set(BUTTON_STATUS.NORMAL);
            jpButton.set(BUTTON_STATUS.NORMAL);
            zhButton.set(BUTTON_STATUS.SELECTED);
        }
    }

    // カーソル位置
    public void cursolSet()
    {
        for (int buttonNo = 0; buttonNo < buttonList.Length; buttonNo++)
        {
            // Exactly one button, the one at titleCsol, ends up selected.
            if (buttonNo == Common.titleCsol)
            {
                buttonList[buttonNo].set(BUTTON_STATUS.SELECTED);
            }
            else
            {
                buttonList[buttonNo].set(BUTTON_STATUS.NORMAL);
            }
        }
    }
}

/*
 * Runs a gallery screen in two modes that share one grid of up to twelve buttons. In CG mode, cell
 * i hands cgModeFileList i to a viewer. In recollection mode, it names a scene to replay. Start
 * swaps the button thumbnails for sprites from an asset bundle. FixedUpdate then reads one key per
 * step, moves Common.cgCsol around the grid and calls setCursol to repaint. A cell can be opened
 * only when its name appears in Common.passingPicture or Common.passingScene. Opening a cell or
 * pressing Esc only writes Common fields such as titleMode and titleCount. This class never loads
 * another scene itself.
 */
using UnityEngine;
using UnityEngine.UI;
using System.IO;

public class CGCtrl : MonoBehaviour
{
    /// <summary>
    /// Entry i is the name that must be in Common.passingPicture for CG cell i to be enabled. The
    /// array length sets how many cells CG mode shows; entries past the twelfth are ignored.
    /// </summary>
    [Header("----- CG鑑賞の設定 -----")]
    [Header("CGモードで仕様する絵のファイルネームを設定 0-8個")]

    [SerializeField] private string[] cgModeCheckFileName;
    /// <summary>
    /// cgModeFileList0 to cgModeFileList11 line up with cells 0 to 11. startCgMode copies the
    /// chosen one into Common.cgModeList.
    /// </summary>
    [Header("各CGで閲覧出来る絵のファイルを設定")]
    [SerializeField] private string[] cgModeFileList0;
    [SerializeField] private string[] cgModeFileList1;
    [SerializeField] private string[] cgModeFileList2;
    [SerializeField] private string[] cgModeFileList3;
    [SerializeField] private string[] cgModeFileList4;
    [SerializeField] private string[] cgModeFileList5;
    [SerializeField] private string[] cgModeFileList6;
    [SerializeField] private string[] cgModeFileList7;
    [SerializeField] private string[] cgModeFileList8;
    [SerializeField] private string[] cgModeFileList9;
    [SerializeField] private string[] cgModeFileList10;
    [SerializeField] private string[] cgModeFileList11;

    /// <summary>
    /// Entry i is both the unlock key looked up in Common.passingScene and the value stored in
    /// Common.playReCollectionScene when cell i is opened.
    /// </summary>
    [Header("----- シーン回想の設定 -----")]
    [Header("シーン回想モードで使用するシーンのファイルネームを設定 0-8個")]
    [SerializeField] private string[] reCollectionModeCheckFileName;

    [Header("Sollelin System")]
    [SerializeField] private WAdvSystem wAdvSystemCtrl;

    /// <summary>
    /// Both arrays are indexed by cell number. Init touches buttonObject 0 to 11, so it needs
    /// twelve entries. buttonCtrl needs at least as many entries as the longer name array.
    /// </summary>
    [Header("Button")]
    [SerializeField] private CgRecollectionButtonControl[] buttonCtrl;
    [SerializeField] private GameObject[] buttonObject;
    [SerializeField] private ButtonControl cgButtonCtrl;
    [SerializeField] private ButtonControl reButtonCtrl;

    [Header("CG")]
    [SerializeField] public GameObject cg1Object;
    [SerializeField] public Image cg1Image;
    [SerializeField] public GameObject cg2Object;
    [SerializeField] public Image cg2Image;
    private int[] selectListStatus = new int[12];
    /// <summary>
    /// Thumbnails are replaced before the first setCursol, so the first repaint already shows the
    /// bundle's sprites.
    /// </summary>
    void Start()
    {
        string thumbsPath = Path.Combine(Application.streamingAssetsPath, "thumbs");
        // If the bundle file is missing, every button keeps the sprite it already had.
        if (File.Exists(thumbsPath))
        {
            AssetBundle thumbs = AssetBundle.LoadFromFile(thumbsPath);
            foreach (CgRecollectionButtonControl cgButton in buttonCtrl)
            {
                Image cgBaseImage = cgButton.baseCGObject.GetComponent<Image>();
                Image reBaseImage = cgButton.baseReObject.GetComponent<Image>();
                // Each image must already have a sprite, because that sprite's name is the asset
                // name looked up in the bundle.
                cgBaseImage.sprite = thumbs.LoadAsset<Sprite>(cgBaseImage.sprite.name);
                reBaseImage.sprite = thumbs.LoadAsset<Sprite>(reBaseImage.sprite.name);
            }
            // Unload(false) frees the bundle but keeps the sprites just loaded, so the buttons
            // still show them.
            thumbs.Unload(false);
        }

        setCursol();
    }

    /// <summary>
    /// The resets at the top run every physics step, even while a CG is open. Apart from Esc, which
    /// may do nothing, the key branches each return, so at most one key acts per step. The order of
    /// checks is F1, F2, Up, Down, Left, Right, Enter, Esc.
    /// </summary>
    void FixedUpdate()
    {
        Common.advSceneType = Common.nextAdvSceneType;
        Common.isBackLogMode = false;
        wAdvSystemCtrl.historyObject.SetActive(false);
        wAdvSystemCtrl.messageWindowInit();
        // Once startCgMode has set TO_CG_START, key handling stops here until titleMode changes
        // again.
        if (Common.titleMode == TITLE_MODE.TO_CG_START)
        {
            return;
        }
        // F1 and F2 switch between CG and recollection mode; Init puts the cursor back on cell 0.
        if (Common.keyF1)
        {
            wAdvSystemCtrl.seClick();
            Common.isCgMode = true;
            Init();
            return;
        }
        if (Common.keyF2)
        {
            wAdvSystemCtrl.seClick();
            Common.isCgMode = false;
            Init();
            return;
        }
        // In CG mode the cells form four rows of three, and moving up from the top row wraps to
        // the bottom: 1 goes to 10, while 7 goes to 4. Recollection mode uses cells 0 to 7, and
        // its last row holds only 6 and 7. Moving up from 2 therefore lands on 5, and 0 and 1 wrap
        // to 6 and 7.
        if (Common.keyUp)
        {
            wAdvSystemCtrl.seMouseOver();
            if (Common.isCgMode)
            {
                switch (Common.cgCsol)
                {
                    case 0:
                        Common.cgCsol = 9;
                        break;
                    case 1:
                        Common.cgCsol = 10;
                        break;
                    case 2:
                        Common.cgCsol = 11;
                        break;
                    default:
                        Common.cgCsol -= 3;
                        break;
                }
            }
            else
            {
                switch (Common.cgCsol)
                {
                    case 0:
                        Common.cgCsol = 6;
                        break;
                    case 1:
                        Common.cgCsol = 7;
                        break;
                    case 2:
                        Common.cgCsol = 5;
                        break;
                    default:
                        Common.cgCsol -= 3;
                        break;
                }
            }
            setCursol();
            return;
        }
        // This mirrors the Up table. In CG mode 9, 10 and 11 wrap to 0, 1 and 2. In recollection
        // mode 6 and 7 wrap to 0 and 1, 5 wraps to 2, and 3 goes to 6.
        if (Common.keyDown)
        {
            wAdvSystemCtrl.seMouseOver();
            if (Common.isCgMode)
            {
                switch (Common.cgCsol)
                {
                    case 9:
                        Common.cgCsol = 0;
                        break;
                    case 10:
                        Common.cgCsol = 1;
                        break;
                    case 11:
                        Common.cgCsol = 2;
                        break;
                    default:
                        Common.cgCsol += 3;
                        break;
                }
            }
            else
            {
                switch (Common.cgCsol)
                {
                    case 6:
                        Common.cgCsol = 0;
                        break;
                    case 7:
                        Common.cgCsol = 1;
                        break;
                    case 5:
                        Common.cgCsol = 2;
                        break;
                    default:
                        Common.cgCsol += 3;
                        break;
                }
            }
            setCursol();
            return;
        }
        // Left wraps inside the current row, so the first cell of a row goes to its last: in CG
        // mode 3 goes to 5. In recollection mode the short last row sends 6 to 7.
        if (Common.keyLeft)
        {
            wAdvSystemCtrl.seMouseOver();
            if (Common.isCgMode)
            {
                switch (Common.cgCsol)
                {
                    case 0:
                        Common.cgCsol = 2;
                        break;
                    case 3:
                        Common.cgCsol = 5;
                        break;
                    case 6:
                        Common.cgCsol = 8;
                        break;
                    case 9:
                        Common.cgCsol = 11;
                        break;
                    default:
                        Common.cgCsol--;
                        break;
                }
            }
            else
            {
                switch (Common.cgCsol)
                {
                    case 0:
                        Common.cgCsol = 2;
                        break;
                    case 3:
                        Common.cgCsol = 5;
                        break;
                    case 6:
                        Common.cgCsol = 7;
                        break;
                    default:
                        Common.cgCsol--;
                        break;
                }
            }
            setCursol();
            return;
        }
        // Right wraps inside the row the other way: in CG mode 11 goes to 9, and in recollection
        // mode 7 goes to 6.
        if (Common.keyRight)
        {
            wAdvSystemCtrl.seMouseOver();
            if (Common.isCgMode)
            {
                switch (Common.cgCsol)
                {
                    case 2:
                        Common.cgCsol = 0;
                        break;
                    case 5:
                        Common.cgCsol = 3;
                        break;
                    case 8:
                        Common.cgCsol = 6;
                        break;
                    case 11:
                        Common.cgCsol = 9;
                        break;
                    default:
                        Common.cgCsol++;
                        break;
                }
            }
            else
            {
                switch (Common.cgCsol)
                {
                    case 2:
                        Common.cgCsol = 0;
                        break;
                    case 5:
                        Common.cgCsol = 3;
                        break;
                    case 7:
                        Common.cgCsol = 6;
                        break;
                    default:
                        Common.cgCsol++;
                        break;
                }
            }
            setCursol();
            return;
        }
        // The click sound plays before the lock check, so a locked cell still clicks but does not
        // open.
        if (Common.keyEnter)
        {
            wAdvSystemCtrl.seClick();
            if (!isLooked(Common.cgCsol))
            {
                return;
            }
            if (Common.isCgMode)
            {
                startCgMode(Common.cgCsol);
            }
            else
            {
                startReCollectionMode(Common.cgCsol);
            }
            return;
        }
        if (Common.keyEsc)
        {
            // Once titleMode is TO_TITLE, repeated Esc presses make no sound and do not reset
            // titleCount again.
            if (Common.titleMode == TITLE_MODE.TO_TITLE)
            {
                return;
            }
            wAdvSystemCtrl.seCancel();
            Common.titleMode = TITLE_MODE.TO_TITLE;
            Common.titleCount = 0;
        }
    }

    /// <summary>
    /// Hides all twelve buttons and both CG views, then redraws with the cursor on cell 0, which
    /// both modes have. setCursol shows only as many buttons as the current mode has names, so any
    /// extra cells left from the other mode stay hidden.
    /// </summary>
    public void Init()
    {
        Common.cgCsol = 0;
        // The tab button states are set on every pass of this loop, but they depend only on
        // isCgMode, so the result is the same as setting them once.
        for (int i = 0; i < 12; i++)
        {
            selectListStatus[i] = -1;
            buttonObject[i].SetActive(false);
            if (Common.isCgMode)
            {
                cgButtonCtrl.set(BUTTON_STATUS.SELECTED);
                reButtonCtrl.set(BUTTON_STATUS.NORMAL);
            }
            else
            {
                cgButtonCtrl.set(BUTTON_STATUS.NORMAL);
                reButtonCtrl.set(BUTTON_STATUS.SELECTED);
            }
        }

        cg1Object.SetActive(false);
        cg2Object.SetActive(false);
        setCursol();

    }

    /// <summary>
    /// Only cells below the current mode's name count are shown and set. Cells beyond it keep
    /// whatever state they had, which is why Init hides them first. For each cell the last set call
    /// wins. For example, with the cursor on 4 and its name not yet passed, the cell goes NORMAL,
    /// SELECTED, DISABEL and then DISABEL_SELECTED.
    /// </summary>
    public void setCursol()
    {
        if (Common.isCgMode)
        {

            for (int count = 0; count < 12; count++)
            {
                if (count < cgModeCheckFileName.Length)
                {
                    buttonObject[count].SetActive(true);
                    buttonCtrl[count].set(BUTTON_STATUS.NORMAL);
                    if (count == Common.cgCsol)
                    {
                        buttonCtrl[count].set(BUTTON_STATUS.SELECTED);
                    }
                    if (Common.passingPicture.IndexOf(cgModeCheckFileName[count]) == -1)
                    {
                        buttonCtrl[count].set(BUTTON_STATUS.DISABEL);
                        if (count == Common.cgCsol)
                        {
                            buttonCtrl[count].set(BUTTON_STATUS.DISABEL_SELECTED);
                        }
                    }
                }
            }
        }
        else
        {
            for (int count = 0; count < 12; count++)
            {
                if (count < reCollectionModeCheckFileName.Length)
                {
                    buttonObject[count].SetActive(true);
                    buttonCtrl[count].set(BUTTON_STATUS.NORMAL);
                    if (count == Common.cgCsol)
                    {
                        buttonCtrl[count].set(BUTTON_STATUS.SELECTED);
                    }
                    if (Common.passingScene.IndexOf(reCollectionModeCheckFileName[count]) == -1)
                    {
                        buttonCtrl[count].set(BUTTON_STATUS.DISABEL);
                        if (count == Common.cgCsol)
                        {
                            buttonCtrl[count].set(BUTTON_STATUS.DISABEL_SELECTED);
                        }
                    }
                }
            }
        }
    }
    /// <summary>
    /// Returns true when the cell's name is in the current mode's passing list. no must be a valid
    /// index into that mode's name array.
    /// </summary>
    public bool isLooked(int no)
    {
        if (Common.isCgMode)
        {
            if (Common.passingPicture.IndexOf(cgModeCheckFileName[no]) == -1)
            {
                return false;
            }
            return true;
        }
        else
        {
            if (Common.passingScene.IndexOf(reCollectionModeCheckFileName[no]) == -1)
            {
                return false;
            }
            return true;
        }

    }

    /// <summary>
    /// This clears the history and turns the message window back on before naming the scene. A
    /// replay therefore starts with an empty log and a visible window.
    /// </summary>
    public void startReCollectionMode(int no)
    {
        Common.clearHistory();
        Common.isMessageWindowOff = false;
        Common.playReCollectionScene = reCollectionModeCheckFileName[no];
        Common.titleMode = TITLE_MODE.TO_RECOLLECTION_START;
        Common.titleCount = 0;
    }

    /// <summary>
    /// A value of no outside 0 to 11 matches no case and leaves Common.cgModeList as it was.
    /// cgModeNo is reset to 0 so the viewer starts at the first picture of the chosen list.
    /// </summary>
    public void startCgMode(int no)
    {
        switch (no)
        {
            case 0:
                Common.cgModeList = cgModeFileList0;
                break;
            case 1:
                Common.cgModeList = cgModeFileList1;
                break;
            case 2:
                Common.cgModeList = cgModeFileList2;
                break;
            case 3:
                Common.cgModeList = cgModeFileList3;
                break;
            case 4:
                Common.cgModeList = cgModeFileList4;
                break;
            case 5:
                Common.cgModeList = cgModeFileList5;
                break;
            case 6:
                Common.cgModeList = cgModeFileList6;
                break;
            case 7:
                Common.cgModeList = cgModeFileList7;
                break;
            case 8:
                Common.cgModeList = cgModeFileList8;
                break;
            case 9:
                Common.cgModeList = cgModeFileList9;
                break;
            case 10:
                Common.cgModeList = cgModeFileList10;
                break;
            case 11:
                Common.cgModeList = cgModeFileList11;
                break;
        }
        Common.cgModeNo = 0;
        Common.titleMode = TITLE_MODE.TO_CG_START;
        Common.titleCount = 0;
    }
}

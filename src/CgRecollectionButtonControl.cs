/*
 * Controls one thumbnail in the CG/recollection gallery. Hover and click map the serialized slot
 * type to a gallery index from 0 to 11. Enter writes that index into Common.cgCsol for cgCtrl to
 * redraw, and Push passes it to cgCtrl to open either the CG view or the recollection, depending
 * on Common.isCgMode. Two base objects, one for each gallery mode, are shown beside the state
 * images according to isCgMode and hidden in the disabled states. A click on a slot that
 * cgCtrl.isLooked rejects does nothing after the click sound.
 */
using UnityEngine;
using UnityEngine.UI;

public class CgRecollectionButtonControl : MonoBehaviour
{
    //Staus
    private BUTTON_STATUS status = BUTTON_STATUS.NORMAL;

    //
    // Serialize Fields
    //
    [SerializeField]
    private CGRECOLLECTION_BUTTON_TYPE type = CGRECOLLECTION_BUTTON_TYPE.CG_1;

    [SerializeField]
    private GameObject normalButton = null;
    [SerializeField]
    private GameObject selectedButton = null;
    [SerializeField]
    private GameObject activeButton = null;
    /// <summary>
    /// Mode backgrounds. buttonAllOff shows exactly one of them, chosen by Common.isCgMode, unless
    /// status is DISABEL.
    /// </summary>
    [SerializeField]
    public GameObject baseCGObject = null;
    [SerializeField]
    public GameObject baseReObject = null;
    [SerializeField]
    private WAdvSystem wAdvSystem = null;


    //Data
    private int saveDataStatus;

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
        Debug.Log("Enter " + type.ToString());
        // Only OFF stops a hover here. A DISABEL slot still plays the sound, shows the active
        // image and moves the cursor.
        if (status == BUTTON_STATUS.OFF)
        {
            return;
        }

        wAdvSystem.seMouseOver();
        buttonAllOff();
        // The base objects are set again after buttonAllOff so the hover shows the current mode's
        // base even on a DISABEL slot, which buttonAllOff just hid.
        baseCGObject.SetActive(Common.isCgMode);
        baseReObject.SetActive(!Common.isCgMode);
        activeButton.SetActive(true);

        // Mouse Over

        int cgNo = -1;
        // Maps the slot type to a gallery index, so CG_7 gives 7. A type outside CG_0 to CG_11
        // leaves -1 in Common.cgCsol.
        switch (type)
        {
            case CGRECOLLECTION_BUTTON_TYPE.CG_0:
                cgNo = 0; break;
            case CGRECOLLECTION_BUTTON_TYPE.CG_1:
                cgNo = 1; break;
            case CGRECOLLECTION_BUTTON_TYPE.CG_2:
                cgNo = 2; break;
            case CGRECOLLECTION_BUTTON_TYPE.CG_3:
                cgNo = 3; break;
            case CGRECOLLECTION_BUTTON_TYPE.CG_4:
                cgNo = 4; break;
            case CGRECOLLECTION_BUTTON_TYPE.CG_5:
                cgNo = 5; break;
            case CGRECOLLECTION_BUTTON_TYPE.CG_6:
                cgNo = 6; break;
            case CGRECOLLECTION_BUTTON_TYPE.CG_7:
                cgNo = 7; break;
            case CGRECOLLECTION_BUTTON_TYPE.CG_8:
                cgNo = 8; break;
            case CGRECOLLECTION_BUTTON_TYPE.CG_9:
                cgNo = 9; break;
            case CGRECOLLECTION_BUTTON_TYPE.CG_10:
                cgNo = 10; break;
            case CGRECOLLECTION_BUTTON_TYPE.CG_11:
                cgNo = 11; break;
        }

        Common.cgCsol = cgNo;
        wAdvSystem.cgCtrl.setCursol();
    }

    /// <summary>
    /// Returns to the status image. For DISABEL it returns early, leaving whatever Enter drew.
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
        if (Input.GetMouseButton((int)MOUSE_BUTTON.R_MOUSE)) return;
        if (Input.GetMouseButton((int)MOUSE_BUTTON.CENTER_MOUSE)) return;
        // Clicks during a pending scene change are dropped, as in ButtonControl.Push.
        if (Common.advSceneType != Common.nextAdvSceneType) return;

        Debug.Log("Push");
        if (status == BUTTON_STATUS.OFF)
        {
            return;
        }
        if (status == BUTTON_STATUS.DISABEL)
        {
            return;
        }

        wAdvSystem.seClick();

        // Scene

        int cgNo = 0;
        // Same mapping as Enter, but an unmatched type falls back to slot 0 here.
        switch (type)
        {
            case CGRECOLLECTION_BUTTON_TYPE.CG_0:
                cgNo = 0; break;
            case CGRECOLLECTION_BUTTON_TYPE.CG_1:
                cgNo = 1; break;
            case CGRECOLLECTION_BUTTON_TYPE.CG_2:
                cgNo = 2; break;
            case CGRECOLLECTION_BUTTON_TYPE.CG_3:
                cgNo = 3; break;
            case CGRECOLLECTION_BUTTON_TYPE.CG_4:
                cgNo = 4; break;
            case CGRECOLLECTION_BUTTON_TYPE.CG_5:
                cgNo = 5; break;
            case CGRECOLLECTION_BUTTON_TYPE.CG_6:
                cgNo = 6; break;
            case CGRECOLLECTION_BUTTON_TYPE.CG_7:
                cgNo = 7; break;
            case CGRECOLLECTION_BUTTON_TYPE.CG_8:
                cgNo = 8; break;
            case CGRECOLLECTION_BUTTON_TYPE.CG_9:
                cgNo = 9; break;
            case CGRECOLLECTION_BUTTON_TYPE.CG_10:
                cgNo = 10; break;
            case CGRECOLLECTION_BUTTON_TYPE.CG_11:
                cgNo = 11; break;
        }

        // 未開封
        if (!wAdvSystem.cgCtrl.isLooked(cgNo)) return;

        // Reaching this point means isLooked accepted the slot. The mode flag set by the CG and
        // recollection tabs picks which viewer opens.
        if (Common.isCgMode)
        {
            wAdvSystem.cgCtrl.startCgMode(cgNo);
        }
        else
        {
            wAdvSystem.cgCtrl.startReCollectionMode(cgNo);
        }
    }


    /// <summary>
    /// Unlike ButtonControl.set, this always redraws, even when the status is unchanged, which also
    /// clears a showing hover image.
    /// </summary>
    public void set(BUTTON_STATUS status)
    {
        this.status = status;
        buttonSet();
    }

    /// <summary>
    /// The disabled states reuse the selected or normal image and hide both base objects,
    /// overriding the base object buttonAllOff just showed for DISABEL_SELECTED.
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
            case BUTTON_STATUS.DISABEL_SELECTED:
                selectedButton.SetActive(true);
                baseCGObject.SetActive(false);
                baseReObject.SetActive(false);
                break;
            case BUTTON_STATUS.DISABEL:
                normalButton.SetActive(true);
                baseCGObject.SetActive(false);
                baseReObject.SetActive(false);
                break;
        }
    }
    /// <summary>
    /// Also sets the base objects: both are hidden for DISABEL; otherwise one is shown by mode, so
    /// every redraw follows a change of Common.isCgMode.
    /// </summary>
    private void buttonAllOff()
    {
        normalButton.SetActive(false);
        selectedButton.SetActive(false);
        activeButton.SetActive(false);
        if (status == BUTTON_STATUS.DISABEL)
        {
            baseCGObject.SetActive(false);
            baseReObject.SetActive(false);
        } else
        {
            baseCGObject.SetActive(Common.isCgMode);
            baseReObject.SetActive(!Common.isCgMode);
        }
    }
}

/*
 * Builds the object tree the game's controllers expect and returns the WAdvSystem it all hangs
 * from. Build makes the AdvSystem root with its sound sources first and keeps its WAdvSystem in
 * the static adv. Every later builder and Button reads adv, so Build must set it before calling
 * them. Each Build method creates one screen's objects under a root, stores them into the
 * controllers' serialized fields through Set (which finds fields by name with reflection), and
 * then hides the screen, apart from the title. Object names follow field names or BUTTON_TYPE
 * names, so they are the names Host's commands take.
 */
using System;
using System.Reflection;
using EnhancedUI.EnhancedScroller;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Builds what the game's Unity scene holds: "AdvSystem" first, then the screens, inactive but the
/// title, each field set as the inspector would. Object names are what `click NAME` takes.
/// </summary>
public static class SceneBuilder
{
    /// <summary>
    /// The WAdvSystem of the latest Build. Button stores it in every button's wAdvSystem field, and
    /// the screen builders wire it into their controllers.
    /// </summary>
    static WAdvSystem adv;

    public static WAdvSystem Build()
    {
        var system = new GameObject("AdvSystem");
        adv = system.AddComponent<WAdvSystem>();
        system.AddComponent<SwitchLang>();
        // Each tuple names a WAdvSystem sound field and the clip its AudioSource starts with. An
        // empty clip name leaves the bgm, voice and se sources without a starting clip.
        foreach (var (field, clip) in new[] { ("bgmSound", ""), ("voiceSound", ""), ("seSound", ""),
            ("seClickSound", "se_click"), ("seMouseOverSound", "se_over"), ("seCancelSound", "se_cancel") })
        {
            // The child object is named after the field, and the SoundControl shares that object
            // with its AudioSource.
            var source = Obj(field, system).AddComponent<AudioSource>();
            if (clip != "") source.clip = new AudioClip { name = clip };
            // Set reaches the private SoundControl fields of WAdvSystem by name, the same way the
            // inspector would fill them.
            Set(adv, field, source.gameObject.AddComponent<SoundControl>());
        }

        // The builders run after adv is set, because Button and the controllers' wiring read it.
        // All screens except the title hide themselves at the end.
        BuildTitle();
        BuildSetting();
        BuildGallery();
        BuildAdventure();
        BuildSaveLoad();
        BuildHistory();
        return adv;
    }

    static void BuildTitle()
    {
        var title = Obj("Title");
        adv.titleCtrl = title.AddComponent<TitleCtrl>();
        Set(adv.titleCtrl, "valraLinCtrl", adv);
        var logo = Obj("Logo", title);
        logo.AddComponent<Image>();
        var translable = logo.AddComponent<TranslableObject>();
        // One logo sprite is loaded from Resources per language; a name with no resource leaves
        // that slot null.
        translable.original = Resources.Load<Sprite>("logo_ja");
        translable.english = Resources.Load<Sprite>("logo_en");
        translable.chinese = Resources.Load<Sprite>("logo_zh");
        // Six title buttons, each named after its BUTTON_TYPE (for example TITLE_START), stored in
        // buttonList in this order.
        Set(adv.titleCtrl, "buttonList", Buttons(title, BUTTON_TYPE.TITLE_START, BUTTON_TYPE.TITLE_CONTINUE,
            BUTTON_TYPE.TITLE_SETTING, BUTTON_TYPE.TITLE_LANG, BUTTON_TYPE.TITLE_CG, BUTTON_TYPE.TITLE_END));
        // The quit and language dialogs start inactive under the title; WAdvSystem turns them on
        // for TO_DIALOG and TO_LANG.
        var quit = Obj("QuitDialog", title, false);
        Set(adv, "quitDialogObject", quit);
        Set(adv.titleCtrl, "okButton", Button(quit, BUTTON_TYPE.TITLE_DIALOG_YES));
        Set(adv.titleCtrl, "noButton", Button(quit, BUTTON_TYPE.TITLE_DIALOG_NO));
        var lang = Obj("LangDialog", title, false);
        Set(adv, "langDialogObject", lang);
        Set(adv.titleCtrl, "enButton", Button(lang, BUTTON_TYPE.TITLE_DIALOG_EN));
        Set(adv.titleCtrl, "jpButton", Button(lang, BUTTON_TYPE.TITLE_DIALOG_JP));
        Set(adv.titleCtrl, "zhButton", Button(lang, BUTTON_TYPE.TITLE_DIALOG_ZH));
    }

    static void BuildSetting()
    {
        var screen = Obj("Setting");
        var setting = adv.settingCtrl = screen.AddComponent<SettingCtrl>();
        Set(setting, "valraLinCtrl", adv);
        // Eleven rows in menu order, and the index decides each row's controls: rows 0, 1 and 5 to
        // 8 get a slider, rows 2 to 4 and 9 get a yes/no pair, and row 10 gets the reset button.
        string[] rows = { "MESSAGE_SPEED", "AUTO_MESSAGE_SPEED", "SKIP_READ", "MESSAGE_EFFECT", "SELECT_STOP",
            "BGM_VOLUME", "VOICE_VOLUME", "SE_VOLUME", "TEXT_WINDOW_OPACITY", "SCREEN_SIZE", "RESET" };
        var titleNormal = new GameObject[11];
        var titleSelected = new GameObject[11];
        var knob = new GameObject[11];
        var bar = new Image[11];
        // sliders has 9 slots for rows 0 to 8, and yes and no have 10 slots for rows 0 to 9. Each
        // array is indexed by row and left null at rows of another kind.
        var sliders = new Slider[9];
        var yes = new ButtonControl[10];
        var no = new ButtonControl[10];
        for (int i = 0; i < 11; i++)
        {
            var row = Obj(rows[i], screen);
            titleNormal[i] = Obj("Title", row);
            titleSelected[i] = Obj("TitleSelected", row);
            if (i < 2 || (i >= 5 && i <= 8))
            {
                sliders[i] = Obj("Slider", row).AddComponent<Slider>();
                knob[i] = Obj("Knob", row);
                bar[i] = Obj("Bar", row).AddComponent<Image>();
            }
            else if (i < 10)
            {
                // A type that Push has no case for: the row's handler is wired to the button (`call`)
                yes[i] = Button(row, BUTTON_TYPE.HISTORY_VOICE, "Yes");
                no[i] = Button(row, BUTTON_TYPE.HISTORY_VOICE, "No");
            }
            else
            {
                // The reset row's button is built but stored in no SettingCtrl field; it is
                // reached through its name or its type.
                Button(row, BUTTON_TYPE.SETTING_INIT);
            }
        }
        Set(setting, "menuTitleNormal", titleNormal);
        Set(setting, "menuTitleSelected", titleSelected);
        Set(setting, "sliderButtonSelected", knob);
        Set(setting, "sliderCtrl", sliders);
        Set(setting, "sliderBarImage", bar);
        Set(setting, "yesButton", yes);
        Set(setting, "noButton", no);
        // Each slider reports to its row's handler: 0 message speed, 1 auto speed, 5 to 7 the
        // three volumes, 8 window opacity. Slots 2 to 4 stay null and get no listener.
        sliders[0].onValueChanged.AddListener(setting.messageSpeedValueChange);
        sliders[1].onValueChanged.AddListener(setting.autoMessageSpeedValueChange);
        sliders[5].onValueChanged.AddListener(setting.bgmVolumeValueChange);
        sliders[6].onValueChanged.AddListener(setting.voiceVolumeValueChange);
        sliders[7].onValueChanged.AddListener(setting.seVolumeValueChange);
        sliders[8].onValueChanged.AddListener(setting.textWindowOpacityValueChange);
        // The reset confirmation starts hidden. Its OK and cancel buttons become the SettingCtrl
        // buttonList.
        var dialog = Obj("ResetDialog", screen, false);
        Set(setting, "selectDialog", dialog);
        Set(setting, "buttonList", Buttons(dialog, BUTTON_TYPE.SETTING_INIT_OK, BUTTON_TYPE.SETTING_INIT_CANSEL));
        // The back button keeps its BUTTON_TYPE but gets its own name, SETTING_BACK, so each
        // screen's back button has a distinct name for click.
        Button(screen, BUTTON_TYPE.ADVENTURE_BACK_WIDTH_SYSTEM_SAVE, "SETTING_BACK");
        // Hidden once wiring is done; WAdvSystem.showScreen shows it.
        screen.SetActive(false);
    }

    static void BuildGallery()
    {
        var screen = Obj("Gallery");
        var cg = adv.cgCtrl = screen.AddComponent<CGCtrl>();
        Set(cg, "wAdvSystemCtrl", adv);
        // Picture names are 1-based with two digits, while object names and cell types are
        // 0-based. Cell i = 0 is object CG_0, with images cg01 and cg01_b.
        var names = new string[12];
        var cells = new CgRecollectionButtonControl[12];
        var cellObjects = new GameObject[12];
        for (int i = 0; i < 12; i++)
        {
            names[i] = "cg" + (i + 1).ToString("00");
            // cgModeFileList0 to cgModeFileList11 are separate fields, each set to a picture and
            // its _b variant.
            Set(cg, "cgModeFileList" + i, new[] { names[i], names[i] + "_b" });
            cellObjects[i] = Obj("CG_" + i, screen);
            cells[i] = cellObjects[i].AddComponent<CgRecollectionButtonControl>();
            // Cell i gets enum value i of CGRECOLLECTION_BUTTON_TYPE.
            Set(cells[i], "type", (CGRECOLLECTION_BUTTON_TYPE)i);
            SetStateImages(cells[i], cellObjects[i], "normalButton", "selectedButton", "activeButton");
            // Thumbnails load as thumb_cg0, thumb_re0 and so on, 0-based unlike the cg names. A
            // missing resource leaves the image empty.
            cells[i].baseCGObject = Picture(cellObjects[i], "BaseCG", "thumb_cg" + i);
            cells[i].baseReObject = Picture(cellObjects[i], "BaseRe", "thumb_re" + i);
            Set(cells[i], "wAdvSystem", adv);
        }
        Set(cg, "cgModeCheckFileName", names);
        // Eight names, m001 to m008, are set as the recollection-mode check list.
        Set(cg, "reCollectionModeCheckFileName", new[] { "m001", "m002", "m003", "m004", "m005", "m006", "m007", "m008" });
        Set(cg, "buttonCtrl", cells);
        Set(cg, "buttonObject", cellObjects);
        Set(cg, "cgButtonCtrl", Button(screen, BUTTON_TYPE.CG_MODE));
        Set(cg, "reButtonCtrl", Button(screen, BUTTON_TYPE.RECOLLECTION_MODE));
        // CG1 and CG2 are made with no sprite and hidden. WAdvSystem.showCg later turns CG1 on and
        // loads its picture.
        cg.cg1Object = Picture(screen, "CG1", "");
        cg.cg1Image = cg.cg1Object.GetComponent<Image>();
        cg.cg2Object = Picture(screen, "CG2", "");
        cg.cg2Image = cg.cg2Object.GetComponent<Image>();
        cg.cg1Object.SetActive(false);
        cg.cg2Object.SetActive(false);
        Button(screen, BUTTON_TYPE.ADVENTURE_BACK, "GALLERY_BACK");
        screen.SetActive(false);
    }

    static void BuildAdventure()
    {
        var layer = Obj("Adventure");
        Set(adv, "adventureObject", layer);
        // Bg and the message window are children of the adventure layer, so hiding the layer hides
        // them too.
        Set(adv, "bgImage", Obj("Bg", layer).AddComponent<Image>());
        var window = Obj("MessageWindow", layer);
        Set(adv, "messageWindowImage", window.AddComponent<Image>());
        Set(adv, "nameText", Obj("Name", window).AddComponent<TextMeshProUGUI>());
        Set(adv, "messageText", Obj("Message", window).AddComponent<TextMeshProUGUI>());
        Button(layer, BUTTON_TYPE.MENU);
        Set(adv, "skipButton", Button(layer, BUTTON_TYPE.SKIP));
        Set(adv, "autoButton", Button(layer, BUTTON_TYPE.AUTO));
        Button(layer, BUTTON_TYPE.RETURN);
        // Only the button's object goes into the field, because WAdvSystem turns that object on
        // and off from Common.isEjaculationButton every step.
        Set(adv, "ejaculationButtonObject", Button(layer, BUTTON_TYPE.EJACULATION).gameObject);
        var choices = Buttons(layer, BUTTON_TYPE.ADV_SELECT_A, BUTTON_TYPE.ADV_SELECT_B, BUTTON_TYPE.ADV_SELECT_C);
        Set(adv, "selectButton", choices);
        // Each choice button gets a Text child, so selectText[i] belongs to selectButton[i].
        // showLine relies on that order when it fills both arrays in one loop.
        Set(adv, "selectText", System.Array.ConvertAll(choices, c => Obj("Text", c.gameObject).AddComponent<TextMeshProUGUI>()));
        // The menu starts hidden inside the layer. Its five buttons go into menuButton in the
        // order save, load, history, setting, title, which is the order setMenuCsol indexes.
        var menu = Obj("Menu", layer, false);
        Set(adv, "menuObject", menu);
        Set(adv, "menuButton", Buttons(menu, BUTTON_TYPE.SAVE, BUTTON_TYPE.LOAD, BUTTON_TYPE.HISTORY, BUTTON_TYPE.SETTING, BUTTON_TYPE.TITLE));
        layer.SetActive(false);

        // The title-back dialog is a root of its own, not a child of the adventure layer.
        // WAdvSystem can therefore show it while the layer stays up, and showScreen still hides
        // it.
        var dialog = Obj("TitleBackDialog", null, false);
        Set(adv, "titleBackDialogObject", dialog);
        Set(adv, "titleBackYesButton", Button(dialog, BUTTON_TYPE.TITLE_BACK_YES));
        Set(adv, "titleBackNoButton", Button(dialog, BUTTON_TYPE.TITLE_BACK_NO));
    }

    static void BuildSaveLoad()
    {
        var screen = Obj("SaveLoad");
        var ctrl = adv.saveLoadCtrl = screen.AddComponent<SaveLoadCtrl>();
        Set(ctrl, "wAdvSystemCtrl", adv);
        Set(ctrl, "loadTitleObject", Obj("LoadTitle", screen));
        Set(ctrl, "saveTitleObject", Obj("SaveTitle", screen));
        var dialog = Obj("SelectDialog", screen, false);
        Set(ctrl, "selectObject", dialog);
        Set(ctrl, "selectLoadObject", Obj("LoadMessage", dialog));
        Set(ctrl, "selectOverwriteObject", Obj("OverwriteMessage", dialog));
        Set(ctrl, "yesButton", Button(dialog, BUTTON_TYPE.SAVELOAD_YES));
        Set(ctrl, "noButton", Button(dialog, BUTTON_TYPE.SAVELOAD_NO));
        Set(ctrl, "page1ButtonCtrl", Button(screen, BUTTON_TYPE.PAGE1_SELCT));
        Set(ctrl, "page2ButtonCtrl", Button(screen, BUTTON_TYPE.PAGE2_SELCT));
        var auto = Button(screen, BUTTON_TYPE.AUTO_SELCT);
        Set(ctrl, "autoButtonCtrl", auto);
        Set(ctrl, "autoButtonObject", auto.gameObject);
        // Nine slots, SLOT_0 to SLOT_8; slot i gets enum value i of SAVELOAD_BUTTON_TYPE.
        var slots = new SaveLoadButtonControl[9];
        var dates = new TextMeshProUGUI[9];
        for (int i = 0; i < 9; i++)
        {
            var slot = Obj("SLOT_" + i, screen);
            slots[i] = slot.AddComponent<SaveLoadButtonControl>();
            Set(slots[i], "type", (SaveLoadButtonControl.SAVELOAD_BUTTON_TYPE)i);
            // Each slot has nine state images, normal, selected and active for each of empty,
            // filled and new. Child names drop "Button", so emptyNormalButton becomes a child
            // named emptyNormal.
            SetStateImages(slots[i], slot, "emptyNormalButton", "emptySelectedButton", "emptyActiveButton", "normalButton",
                "selectedButton", "activeButton", "newNormalButton", "newSelectedButton", "newActiveButton");
            Set(slots[i], "wAdvSystem", adv);
            dates[i] = Obj("Date", slot).AddComponent<TextMeshProUGUI>();
        }
        Set(ctrl, "btnCtrl", slots);
        Set(ctrl, "infoTimeMes", dates);
        Set(ctrl, "infoMes", Obj("Info", screen).AddComponent<TextMeshProUGUI>());
        // The preview image starts without a sprite.
        var preview = Picture(screen, "Preview", "");
        Set(ctrl, "screenImage", preview.GetComponent<Image>());
        Set(ctrl, "screenImageObject", preview);
        Button(screen, BUTTON_TYPE.ADVENTURE_BACK_NOT_RECOLLECTION_MODE, "SAVELOAD_BACK");
        screen.SetActive(false);
    }

    static void BuildHistory()
    {
        var screen = adv.historyObject = Obj("History");
        var history = screen.AddComponent<HistoryScrollController>();
        Set(history, "_scroller", Obj("Scroller", screen).AddComponent<EnhancedScroller>());
        // The cell prefab starts inactive, so it stays off screen and GameObject.Find can't pick
        // it.
        var prefab = Obj("CellPrefab", screen, false);
        var cell = prefab.AddComponent<ScrollCellView>();
        Set(cell, "name", Obj("Name", prefab).AddComponent<TextMeshProUGUI>());
        Set(cell, "message", Obj("Message", prefab).AddComponent<TextMeshProUGUI>());
        Set(cell, "voiceButton", Obj("Voice", prefab));
        Set(history, "_cellViewPrefab", cell);
        Button(screen, BUTTON_TYPE.ADVENTURE_BACK_NOT_RECOLLECTION_MODE, "HISTORY_BACK");
        screen.SetActive(false);
    }

    static GameObject Obj(string name, GameObject parent = null, bool active = true)
    {
        var go = new GameObject(name);
        // SetParent with a null transform leaves the object at the scene root, so roots and
        // children are made by the same call. The active flag is applied after parenting.
        go.transform.SetParent(parent?.transform);
        go.SetActive(active);
        return go;
    }

    static GameObject Picture(GameObject parent, string name, string sprite)
    {
        var go = Obj(name, parent);
        // An empty sprite name gives an Image with no sprite instead of a Resources lookup.
        go.AddComponent<Image>().sprite = sprite == "" ? null : Resources.Load<Sprite>(sprite);
        return go;
    }

    /// <summary>A ButtonControl with its four state images, named after its type unless a name is given.</summary>
    static ButtonControl Button(GameObject parent, BUTTON_TYPE type, string name = null)
    {
        // Without a name, the object is named after the type; BUTTON_TYPE.SKIP becomes an object
        // named SKIP.
        var go = Obj(name ?? type.ToString(), parent);
        var button = go.AddComponent<ButtonControl>();
        Set(button, "type", type);
        SetStateImages(button, go, "normalButton", "selectedButton", "activeButton", "disableButton");
        Set(button, "wAdvSystem", adv);
        return button;
    }

    /// <summary>
    /// The buttons come back in the order of the types given, so an array index matches the
    /// position passed.
    /// </summary>
    static ButtonControl[] Buttons(GameObject parent, params BUTTON_TYPE[] types) =>
        System.Array.ConvertAll(types, type => Button(parent, type));

    static void SetStateImages(Component target, GameObject parent, params string[] fields)
    {
        foreach (var field in fields)
        {
            // Field selectedButton gets a child named selected. A field name without "Button" is
            // used unchanged as the child name.
            Set(target, field, Obj(field.Replace("Button", ""), parent));
        }
    }

    /// <summary>Sets a serialized field, private ones too, as the inspector does.</summary>
    static void Set(object target, string field, object value)
    {
        // Walks up the base types because GetField with NonPublic doesn't return private fields
        // declared on a base class. The most derived type with a match wins.
        for (var type = target.GetType(); type != null; type = type.BaseType)
        {
            var info = type.GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (info != null)
            {
                info.SetValue(target, value);
                return;
            }
        }
        // A misspelled field name stops the build with MissingFieldException instead of leaving a
        // field unset.
        throw new MissingFieldException(target.GetType().Name, field);
    }
}

/*
 * On start, if no System.bin exists in the persistent data folder, sets WAdvSystem's language from
 * the OS language: Japanese becomes "ja", Simplified Chinese "zh", and English or anything else
 * "en". Writing the save is left to saveSys.
 */
using UnityEngine;

public class SwitchLang : MonoBehaviour
{
    public void changeLang(string s)
    {
        WAdvSystem.instance.language = s;
    }

    public void saveSys()
    {
        SaveLoad.saveSystemData();
    }

    private void Start()
    {
        if (!System.IO.File.Exists(Application.persistentDataPath + "/System.bin"))
        {
            Debug.Log("Making initial system save");
            switch (Application.systemLanguage)
            {
                case SystemLanguage.Japanese:
                    changeLang("ja");
                    break;
                case SystemLanguage.English:
                    changeLang("en");
                    break;
                case SystemLanguage.ChineseSimplified:
                    changeLang("zh");
                    break;
                default:
                    changeLang("en");
                    break;
            }
        }
    }
}

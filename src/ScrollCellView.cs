using UnityEngine;
using UnityEngine.UI;
using EnhancedUI.EnhancedScroller;
using System;
using TMPro;
using Cysharp.Threading.Tasks;
/// <summary>
/// This class represents the visible part of the cell's layout
/// </summary>
public class ScrollCellView : EnhancedScrollerCellView
{
    /// <summary>
    /// This is a reference to the text for this cell
    /// </summary>
    [SerializeField]
    private TextMeshProUGUI name;

    [SerializeField]
    private TextMeshProUGUI message;

    [SerializeField]
    private GameObject voiceButton;

    // データのボイスファイル名が入っています。見れる分だけ。
    private string voice = "";

    /// <summary>
    /// This function just sets the text based on the data passed
    /// </summary>
    /// <param name="data"></param>
    public void SetData(ScrollCellData data)
    {
        name.text = data.name;
        message.text = data.message;

        voice = data.voice;
        // The voice button is shown only when the entry has a voice file name.
        voiceButton.SetActive(voice != "");
    }


	void Awake()
	{}
    /// <summary>
    /// ボイスを再生
    /// </summary>
    public async void Push()
    {
        Debug.Log("ボイス:" + voice);
        GameObject advSystemObject = null;
        // The voice system is looked up by name among the root objects of the build-index-0 scene.
        // If it is not found, nothing plays.
        var scene = UnityEngine.SceneManagement.SceneManager.GetSceneByBuildIndex(0);
        foreach (var go in scene.GetRootGameObjects())
        {
            Debug.Log($"名前={go.name}  アクティブか？={go.activeSelf}");
            if(go.name == "AdvSystem"){
                advSystemObject = go;
                break;
            }
        }

        if(advSystemObject != null)
        {
            var advSystem = advSystemObject.GetComponent<WAdvSystem>();
            // Any playing voice is stopped first so replays don't overlap.
            advSystem.voiceStop();
            await advSystem.voicePlay(voice);
        }
    }
}

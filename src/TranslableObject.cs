/*
 * Sets this object's Image sprite from the current language code in LateUpdate whenever the code
 * differs from the last one applied.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Swaps this object's Image sprite to match WAdvSystem.instance.language.
/// </summary>
public class TranslableObject : MonoBehaviour
{
    public Sprite original, english, chinese;
    string prevLang = "";

    void LateUpdate()
    {
        if(prevLang != WAdvSystem.instance.language)
        {
            ChangeSprite(WAdvSystem.instance.language);
        }
    }

    private void ChangeSprite(string s)
    {
        // Compared in lower case, so "EN" also picks english; "ja" and any unknown code fall back
        // to original.
        if(s.ToLower() == "en")
        {
            gameObject.GetComponent<Image>().sprite = english;
        }
        else if(s.ToLower() == "zh")
        {
            gameObject.GetComponent<Image>().sprite = chinese;
        }
        else
        {
            gameObject.GetComponent<Image>().sprite = original;
        }
        // Stored so the sprite is reassigned only when the language changes.
        prevLang = s;
    }
}

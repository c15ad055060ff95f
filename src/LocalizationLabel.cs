/*
 * On Start, treats the attached UILabel's text as a key and replaces it with the text that
 * TextItemManager returns; without a UILabel nothing changes.
 */
using UnityEngine;


/// <summary>
/// 本地化label
/// </summary>
[AddComponentMenu("LocalizationLabel")]
public class LocalizationLabel : MonoBehaviour
{
    public void Start() 
    {
        UILabel label = GetComponent<UILabel>();
        if (label != null)
        {
            string txt = TextItemManager.getInstance().GetText(label.text);
            label.text = txt;
        }
    }

}

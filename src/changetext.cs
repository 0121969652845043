/*
 * Copies the given string into the assigned TextMeshPro label.
 */
using TMPro;
using UnityEngine;

public class changetext : MonoBehaviour
{
    public TMP_Text TextCB;
    public void SetText(string text)
    {
        TextCB.text = text;
    }
}
